/*
 * Condition pairs a condition type with an integer parameter list and a current and target score.
 * Events hold conditions as goals, while EventManager queues conditions as updates.
 * matchCondition, called on an update, compares it with each goal, and a -1 in the goal's
 * parameters acts as a wildcard. Changing Type resets the parameter list to the length that type
 * expects, and the full constructor forces a given list to that length.
 */
using UnityEngine;
using System.Collections.Generic;

/**
 * @class	Condition
 * @brief	One part of an event
 */
public class Condition
{
	private eEventConditionType m_eType;
	private int        m_iCurrentScore;
	private int        m_iTargetScore;
	private List<int>  m_aiParameterList;
	
	public Condition()
	{
		m_eType				= eEventConditionType.None;
		m_aiParameterList	= new List<int>();
		m_iCurrentScore		= m_iTargetScore = 0;
	}
	
	/// <summary>
	/// Builds a temporary Condition only to learn the default parameter count for _type, then pads
	/// _list with -1 or drops its tail to match. The caller's list is changed in place and kept.
	/// Example: Hit with an empty list becomes {-1}, and Victory with {5,6} becomes {}.
	/// </summary>
	public Condition( eEventConditionType _type , int _score , int _targetScore , List<int> _list )
	{
		Condition theCond = new Condition();
		theCond.Type = _type;
		while ( theCond.ParameterList.Count > _list.Count )
		{
			_list.Add( -1 );
		}
		while ( theCond.ParameterList.Count < _list.Count )
		{
			_list.RemoveAt( _list.Count - 1 );
		}
		
		m_eType				= _type;
		m_aiParameterList 	= _list;
		m_iCurrentScore		= _score;
		m_iTargetScore		= _targetScore;
	}
	
	#region properties
	public List<int> ParameterList
	{
		get{return m_aiParameterList;}
		set{m_aiParameterList = value;}
	}
	
	public eEventConditionType Type
	{
		get{return m_eType;}
		// Assigning the type it already has keeps the current parameter list rather than resetting
		// it.
		set
		{
			if ( value != m_eType )
			{
				m_eType = value;
				changeList();
			}
		}
	}
	
	public int CurrentScore
	{
		get{return m_iCurrentScore;}
		set{m_iCurrentScore = value;}
	}
	
	public int TargetScore
	{
		get{return m_iTargetScore;}
		set{m_iTargetScore = value;}
	}
	
	public bool IsValid
	{
		get
		{	
			return ( CurrentScore >= TargetScore );
		}
	}
	#endregion
	
	public bool matchCondition( Condition _cond )
	{
		if ( Type != _cond.Type )
		{
			return false;
		}	
		if ( ParameterList.Count != _cond.ParameterList.Count )
		{
			return false;
		}		
		for ( int i = 0 ; i < ParameterList.Count ; i++ )
		{
			// Only the argument's parameters act as wildcards: a -1 there matches any value here.
			// So an event goal of {-1} accepts an update of {7}, but a goal of {7} rejects an
			// update of {-1}.
			if ( _cond.ParameterList[i] != -1 && _cond.ParameterList[i] != ParameterList[i] )
			{
				return false;
			}
		}	
		return true;
	}
	
	private void changeList()
	{
		switch ( Type )
		{
		case eEventConditionType.Hit :
			m_aiParameterList = new List<int>( new int[] { -1 } );break;
		case eEventConditionType.Target :
			m_aiParameterList = new List<int>( new int[] { -1 } );break;
		case eEventConditionType.Trigger : 
			m_aiParameterList = new List<int>( new int[] { -1 } );break;
		case eEventConditionType.TriggerOff : 
			m_aiParameterList = new List<int>( new int[] { -1 } );break;
		case eEventConditionType.StartLevel : 
			m_aiParameterList = new List<int>( );break;
		case eEventConditionType.ScoreColor :
			m_aiParameterList = new List<int>( new int[] { -1 } );break;
		case eEventConditionType.ScoreCrossing :
			m_aiParameterList = new List<int>( new int[] { -1 } );break;
		case eEventConditionType.ScoreObject :	
			m_aiParameterList = new List<int>( new int[] { -1 } );break;
		case eEventConditionType.ScoreWall :	
			m_aiParameterList = new List<int>( );break;		
		case eEventConditionType.Victory :				
			m_aiParameterList = new List<int>( );break;
		default :
			m_aiParameterList = new List<int>( );break;				
		}
	}
}
