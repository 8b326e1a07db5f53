/*
 * Drives events by queuing incoming conditions and matching them against the goals of every event.
 * Callers push updates with setConditionScore or addConditionScore. Each frame, doUpdate processes
 * up to m_iMaxConditionPerFrame of them in arrival order. Only once the queue is empty does it
 * fire events whose conditions hold, applying their effects and then removing or renewing them.
 * Start adopts the lists of a previously registered instance, so queued state carries over to the
 * new one.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class EventManager : Persistant
{
	protected IList<GameEvent>	m_aoEventList;
	protected IList<Condition>	m_aoConditionStack;
	protected int 				m_iMaxConditionPerFrame;

	public IList<GameEvent> EventList
	{
		get{return m_aoEventList;}
		set{m_aoEventList=value;}
	}
	
	private void Start()
	{
		m_aoEventList = new List<GameEvent>();
		m_aoConditionStack = new List<Condition>();
		m_iMaxConditionPerFrame = 50;
		
		if( GlobalVariables.eventManager != null )
		{
			m_aoEventList = GlobalVariables.eventManager.EventList;
			m_aoConditionStack = GlobalVariables.eventManager.m_aoConditionStack;
			Destroy( GlobalVariables.eventManager.gameObject );
		}
		GlobalVariables.eventManager = this;
	}	
	
	public void setConditionScore( eEventConditionType _type , int _score , List<int> _param )
	{
		// A target of 0 tells checkConditionInEvents to overwrite the scores of matching goals;
		// the target of 1 from addConditionScore makes it add instead. Example: for a goal at 2,
		// set 3 gives 3 and add 3 gives 5.
		m_aoConditionStack.Add( new Condition( _type , _score , 0 , _param ) );
	}
	
	public void addConditionScore( eEventConditionType _type , int _score , List<int> _param )
	{
		m_aoConditionStack.Add( new Condition( _type , _score , 1 , _param ) );
	}
	
	public void addEvent( GameEvent _event )
	{
		m_aoEventList.Add( _event );
	}
	
	public void clear()
	{	
		m_aoConditionStack.Clear();
		m_aoEventList.Clear();
	}
	
	// Update is called once per frame	
	private void Update()
	{
		doUpdate();
	}
	
	protected void doUpdate()
	{
		// If in editing mode, return.
		if ( GlobalVariables.bGlobalEditor )
			return;
		
		// Oldest first. Leftovers wait for the next frame, and events are not checked until the
		// whole queue is processed.
		for( int i = 0 ; m_aoConditionStack.Count > 0 && i < m_iMaxConditionPerFrame ; i++ )
		{
			checkConditionInEvents( m_aoConditionStack[0] );
			m_aoConditionStack.RemoveAt(0);
		}
		
		if( m_aoConditionStack.Count == 0)
			checkEventCompletion();
		else Debug.Log("delayed conditions : " + m_aoConditionStack.Count);
	}
	
	private void checkConditionInEvents( Condition _update )
	{
		foreach( GameEvent oEvent in m_aoEventList )
		{
			foreach( Condition theCondition in oEvent.ConditionList )
			{
				if ( _update.matchCondition( theCondition ) )
				{
					if ( _update.TargetScore == 0 )
					{
						theCondition.CurrentScore = _update.CurrentScore;
					}
					else
					{
						theCondition.CurrentScore += _update.CurrentScore;
					}
				}
			}
		}
	}
	
	private void checkEventCompletion()
	{
		// Walks backwards so that removing index j, or appending renewed events at the end, leaves
		// the indices still to visit unchanged.
		for( int j = m_aoEventList.Count - 1 ; j >= 0 ; j-- )
		{
			GameEvent oEvent = m_aoEventList[j];
			
			if( oEvent.IsValid )
			{
				// An event with a Victory effect waits while no input manager exists or an element
				// is being dragged. The break also skips every earlier event for this frame.
				if (		oEvent.EffectList.Exists( e => e.Type == eEffectType.Victory )
						&&	(	GlobalVariables.inputManager == null 
							||	GlobalVariables.inputManager.DraggedElement != null ) )
					break;
				foreach( GameEffect oEffect in oEvent.EffectList )
				{	
					oEffect.apply();
					if ( oEffect.Type == eEffectType.RenewEvent )
						renewEvent( oEvent );
				}
				if( m_aoEventList.Count > 0)
				{
					// the loop's own step moves on to the event before it
					m_aoEventList.RemoveAt(j);
				}
				else return;
			}
		}
	}
	
	private void renewEvent( GameEvent _oEvent )
	{	// Reset current scores to zero.
		GameEffect theEffect = _oEvent.EffectList.Find( eff => eff.Type == eEffectType.RenewEvent );
		// The RenewEvent effect's score is the remaining renew count: a positive count drops by
		// one, a negative one repeats forever, and zero stops renewal. Starting at 2, the event
		// fires three times.
		int count = theEffect.Score;
		
		// Checking renew states
		if ( count != 0 )
		{
			if ( count > 0 )
				theEffect.Score = count - 1;
			foreach( Condition cond in _oEvent.ConditionList )
				cond.CurrentScore = 0;
			addEvent( _oEvent );
		}
	}
	
	
}
