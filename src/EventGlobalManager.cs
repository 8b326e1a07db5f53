/*
 * Holds events that outlive a single level, such as unlocking after a victory. On Start it takes
 * over the event list and queued conditions of a previously registered global instance and
 * destroys that object, or builds the default events when there is none. It then registers itself,
 * and each frame runs the shared doUpdate.
 */
using UnityEngine;
using System.Collections.Generic;

/**
 * @class	EventGlobalManager
 * @brief	Global manager of event
 */
public class EventGlobalManager
:
	EventManager
{
	
	
	private void Start()
	{
		m_aoEventList = new List<GameEvent>();
		m_aoConditionStack = new List<Condition>();
		m_iMaxConditionPerFrame = 50;
		
		if( GlobalVariables.eventGlobalManager != null )
		{
			m_aoEventList = GlobalVariables.eventGlobalManager.EventList;
			m_aoConditionStack = GlobalVariables.eventGlobalManager.m_aoConditionStack;
			Destroy( GlobalVariables.eventGlobalManager.gameObject );
		}
		else
		{
			initEvents();
		}
		GlobalVariables.eventGlobalManager = this;
	}	
	
	private void Update()
	{
		doUpdate();
	}
	
	private void initEvents()
	{
		initPackageEvents();
		initAchievmentEvents();
	}
	
	private void initPackageEvents()
	{
		GameEvent oEvent = new GameEvent();
		oEvent.ConditionList.Add( new Condition(	eEventConditionType.Victory 	,
													0 							,
													1							,
													new List<int>() 			 ) );
													
		oEvent.EffectList.Add( new GameEffect(	eEffectType.UnlockLevel	,
												0 						,
												new List<int>()			) );
		
		// A negative renew count means renewEvent re-adds this event every time it fires without
		// decrementing, so each victory unlocks again.
		oEvent.EffectList.Add( new GameEffect(	eEffectType.RenewEvent	,
												-1 						,
												new List<int>()			) );
		addEvent( oEvent );
	}
	
	private void initAchievmentEvents()
	{
	}
}
