/*
 * A GameEffect is one action an event performs when it fires, chosen by its type and given a score
 * and integer parameters. apply dispatches on the type to level, feedback, save and event managers
 * reached through GlobalVariables. Victory also feeds a Victory condition back into both event
 * managers. For Activate and Show, the four parameters give a group index, an element id and two
 * grid indices, where -1 means skip that target.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameEffect
{
	private eEffectType		m_eType;
	private int             m_iScore;
	private IList<int>		m_aiParameterList;
	
	public GameEffect()
	{
		Type = 				eEffectType.None;
		ParameterList = 	new List<int>();
		Score = 			0;
	}
	
	/// <summary>
	/// Setting Type first fills a default list, which the assignment of _list then replaces. The
	/// given list is therefore kept as it is, with no padding or trimming, unlike in Condition.
	/// </summary>
	public GameEffect( eEffectType _type , int _score , List<int> _list )
	{
		Type = 			_type;
		Score =			_score;
		ParameterList = _list;
	}
	
	#region properties
	public IList<int> ParameterList
	{
		get{return m_aiParameterList;}
		set{m_aiParameterList = value;}
	}
	
	public eEffectType Type
	{
		get{return m_eType;}
		set
		{
			if ( value != m_eType )
			{
				m_eType = value;
				changeList();
			}
		}
	}
	
	public int Score
	{
		get{return m_iScore;}
		set{m_iScore = value;}
	}
	#endregion
	
	private void changeList()
	{
		switch ( Type )
		{
		case eEffectType.Victory : 
			m_aiParameterList = new List<int>( );break;
		case eEffectType.Failure : 
			m_aiParameterList = new List<int>( );break;
		case eEffectType.Activate :
			m_aiParameterList = new List<int>( new int[] { -1,-1,-1,-1 } );break;
		case eEffectType.Show :
			m_aiParameterList = new List<int>( new int[] { -1,-1,-1,-1 } );break;
		case eEffectType.Launch :
			m_aiParameterList = new List<int>( );break;
		case eEffectType.SpecialBadge :
			m_aiParameterList = new List<int>( );break;
		case eEffectType.UnlockLevel :
			m_aiParameterList = new List<int>( );break;
		case eEffectType.RenewEvent :
			m_aiParameterList = new List<int>( );break;
		default :
			m_aiParameterList = new List<int>( );break;				
		}
	}

	public void apply()
	{
		switch ( m_eType )
		{
		case eEffectType.Victory : 
			// Set mode with score 1 satisfies a Victory goal with target 1, such as the package
			// event in EventGlobalManager. Those events fire on a later frame, once their queues
			// drain.
			GlobalVariables.eventManager.setConditionScore( 
					eEventConditionType.Victory , 1 , new List<int>() );
			GlobalVariables.eventGlobalManager.setConditionScore( 
					eEventConditionType.Victory , 1 , new List<int>() );
			GlobalVariables.levelManager.victory();
			break;
		case eEffectType.Failure : 
			GlobalVariables.levelManager.failure();
			break;
		case eEffectType.Activate : 
			applyActivate();
			break;
		case eEffectType.Show : 
			applyCreate();
			break;
		case eEffectType.Launch : 
			GlobalVariables.levelManager.firstRay();
			break;
		case eEffectType.SpecialBadge : 
			LevelManager.CurrentLevel.Stars[2] = 1;
			break;
		case eEffectType.UnlockLevel :
			applyUnlockLevel();
			break;
		case eEffectType.RenewEvent : 
			// No action here; EventManager.renewEvent handles this type by re-adding the owning
			// event.
			break;
		default : 
			Debug.Log( "WARNING -- no effect type" );
			break;				
		}
	}

	
	private void applyActivate()
	{
		// A score of 1 activates and any other score deactivates. Each of the three targets is
		// handled on its own, so one effect can touch a group, an element and a grid square. The
		// list must hold at least four entries.
		bool state = Score == 1;
		if ( ParameterList[0] != -1 )
		{
			Group theGroup = GlobalVariables.levelManager.Groups[ParameterList[0]];
			theGroup.activate( state );
			
			GlobalVariables.feedbackManager.activation( theGroup , state );
		}
		if ( ParameterList[1] != -1 )
		{
			ElemBasics theElement = LevelManager.CurrentLevel.LevelMap.getElementWithId( ParameterList[1] );
			theElement.activate( state );
			
			GlobalVariables.feedbackManager.activation( theElement , state );
		}
		// The square needs both grid indices; a -1 in either one skips it.
		if ( ParameterList[2] != -1 && ParameterList[3] != -1 )
		{
			SqNeutral theSquare = LevelManager.CurrentLevel.LevelMap.Grid[ParameterList[2],ParameterList[3]];
			theSquare.activate( state );
			
			GlobalVariables.feedbackManager.activation( theSquare , state );
		}
		
	}
	
	
	private void applyCreate()
	{
		// Uses the same parameter layout and score rule as applyActivate but calls create, while
		// feedback is still reported through activation.
		bool state = Score == 1;
		if ( ParameterList[0] != -1 )
		{
			Group theGroup = GlobalVariables.levelManager.Groups[ParameterList[0]];
			theGroup.create( state );
			
			GlobalVariables.feedbackManager.activation( theGroup , state );
		}
		if ( ParameterList[1] != -1 )
		{
			ElemBasics theElement = LevelManager.CurrentLevel.LevelMap.getElementWithId( ParameterList[1] );
			theElement.create( state );
			
			GlobalVariables.feedbackManager.activation( theElement , state );
		}
		if ( ParameterList[2] != -1 && ParameterList[3] != -1 )
		{
			SqNeutral theSquare = LevelManager.CurrentLevel.LevelMap.Grid[ParameterList[2],ParameterList[3]];
			theSquare.create( state );
			
			GlobalVariables.feedbackManager.activation( theSquare , state );
		}
		
	}
	
	private void applyUnlockLevel()
	{
		Package pack = LevelManager.CurrentLevel.ParentPackage;
		LevelTable levels = pack.Levels;
		// Looks up the level at the current level's number within its package. When that lookup
		// returns null, the next package in the game manager's list is unlocked and saved instead.
		Level level = levels.GetAt( LevelManager.CurrentLevel.LevelNumber );
		if ( level != null )
		{
			level.Locked = false;
			GlobalVariables.saveManager.saveLevel( level , true );
		}
		else
		{
			List<Package> packs = GlobalVariables.gameManager.Packages;
			int i = packs.FindIndex( p=>p==pack ) + 1;
			// FindIndex plus one points at the following package; the Count check does nothing
			// when the current package is the last one.
			if ( packs.Count > i )
			{
				packs[i].Locked = false;
				GlobalVariables.saveManager.savePackage( packs[i] , true );
			}
		}
	}
}
