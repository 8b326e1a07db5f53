/*
 * A GameEvent groups conditions with the effects to run once they hold, and converts itself to and
 * from an XMLElement tree. RequireAll chooses whether every condition must be met or any single
 * one is enough. Only target scores are written out, so parsed conditions start with a current
 * score of 0.
 */
using UnityEngine;
using System.Collections.Generic;

/**
 * @class	GameEvent
 * @brief	A game event is a combinaison of game condition and a game effect
 */
public class GameEvent
{
	private List<Condition>	m_aoConditionList;
	private List<GameEffect> 	m_aoEffectList;
	private bool				m_bRequireAll;
	
	public GameEvent()
	{
		m_aoConditionList = new List<Condition>();
		m_aoEffectList = new List<GameEffect>();
		m_bRequireAll = true;
	}
	
	public List<Condition> ConditionList
	{
		get{return m_aoConditionList;}
		set{m_aoConditionList=value;}
	}
	
	public List<GameEffect> EffectList
	{
		get{return m_aoEffectList;}
		set{m_aoEffectList=value;}
	}
	
	public bool RequireAll
	{
		get{return m_bRequireAll;}
		set{m_bRequireAll=value;}
	}
	
	public bool IsValid
	{
		get
		{
			// With RequireAll true, the first condition of type None or below its target returns
			// false; otherwise the first condition that is met returns true. An empty list returns
			// RequireAll itself. Example: scores of 1/1 and 0/2 give false when all are required
			// and true when any is enough.
			foreach ( Condition cond in ConditionList )
			{
				if ( ( ( cond.Type == eEventConditionType.None  )
							|| ( cond.CurrentScore < cond.TargetScore ) ) == RequireAll)
				{
					return ( ! RequireAll );
				}
			}
			return RequireAll;	
		}
	}
	
	public XMLElement oFormatToXml()
	{
		//<event>
		XMLElement oEvent = new XMLElement( "event" , null );
		string requireAll = "0";
		if ( RequireAll )
		{
			requireAll = "1";
		}
		oEvent.Attributes.Add( new XMLAttribute( "requireAll" , requireAll ) );

		// Conditions
		foreach ( Condition cond in ConditionList )
		{	// <condition></condition>
			XMLElement oCondition = new XMLElement( "condition", null );
			oCondition.Attributes.Add( new XMLAttribute( "type" , cond.Type.ToString() ) );
			oCondition.Attributes.Add( new XMLAttribute( "score" , cond.TargetScore.ToString() ) );
			foreach ( int ind in cond.ParameterList )
			{
				// Each parameter becomes a child element built from its number string, which
				// oParseXml reads back through its value with int.Parse.
				oCondition.Children.Add( new XMLElement( ind.ToString() , null ) );
			}
			oEvent.Children.Add( oCondition );
		}
		
		// Effects
		foreach ( GameEffect effect in EffectList )
		{	// <effect></effect>
			XMLElement oEffect = new XMLElement( "effect", null );
			oEffect.Attributes.Add( new XMLAttribute( "type" , effect.Type.ToString() ) );				
			oEffect.Attributes.Add( new XMLAttribute( "score" , effect.Score.ToString() ) );
			foreach ( int ind in effect.ParameterList )
			{
				oEffect.Children.Add( new XMLElement( ind.ToString() , null )  );
			}
			oEvent.Children.Add( oEffect );
		}
		return oEvent;
	}
	
	public static GameEvent oParseXml( XMLElement _oXmlEvent )
	{
		GameEvent oEvent = new GameEvent();
		
		// Filling event parameters
		foreach ( XMLAttribute oAtt in _oXmlEvent.Attributes )
		{
			// Any attribute whose value is "0" turns RequireAll off, whatever its name; otherwise
			// it stays true.
			if ( string.Equals( oAtt.value, "0" ) )
			{
				oEvent.m_bRequireAll = false;
			}
		}
		
		// Filling event conditions
		foreach ( XMLElement oElement in _oXmlEvent.Children )
		{
			// Any child whose value is not condition is parsed as an effect, including unknown
			// elements.
			if ( string.Equals( oElement.value , "condition" ) )
			{	// XML element is a condition
				eEventConditionType oType = eEventConditionType.None;
				int iCurrent = 0;
				int iTarget = 0;
				
				List<int> oParamList = new List<int>();
				foreach ( XMLAttribute oAtt in oElement.Attributes )
				{	// Fill condition attributes
					switch ( oAtt.name )
					{
					case ("type"):
						oType = Tool.ConditionTypeFromString( oAtt.value );
						break;
					case ("score"):
						// A missing type or score attribute leaves None or 0. int.Parse throws on
						// a score or parameter that is not numeric.
						iTarget = int.Parse( oAtt.value );
						break;
					}
				}
				// Fill condition parameters
				foreach ( XMLElement oParam in oElement.Children )
				{
					oParamList.Add( int.Parse( oParam.value ) );
				}
				// The Condition constructor pads or trims oParamList to the length its type
				// expects, whereas effects keep whatever list was read.
				oEvent.ConditionList.Add( new Condition( oType , iCurrent , iTarget , oParamList ) );
			}
			else
			{	// XML element is an effect
				eEffectType oType = eEffectType.None;
				int iScore = 0;
				
				List<int> oParamList = new List<int>();
				foreach ( XMLAttribute oAtt in oElement.Attributes )
				{	// Fill effect attributes
					switch ( oAtt.name )
					{
					case ("type"):
						oType = Tool.EffectTypeFromString( oAtt.value );
						break;
					case ("score"):
						iScore = int.Parse( oAtt.value );
						break;
					}
				}
				// Fill effect parameters
				foreach ( XMLElement oParam in oElement.Children )
				{
					oParamList.Add( int.Parse( oParam.value ) );
				}
				oEvent.EffectList.Add( new GameEffect( oType , iScore , oParamList ) );
			}
		}
		return oEvent;
	}
}
