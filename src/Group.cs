/*
 * Bundles squares and elements that are switched together. activate and create pass one flag to
 * every element, then to every square, and always return true. oFormatToXml writes only the
 * group's id.
 */
using UnityEngine;
using System.Collections.Generic;

public class Group
{
    /*Constructor*/
	public Group()
	{
		// Both lists start empty, so the loops run without null checks even on a fresh group.
		Elements = new List<ElemBasics>();	
		Squares = new List<SqNeutral>();		
	}
	
	public int Id{get;set;}
	public List<SqNeutral> Squares{get;set;}
	public List<ElemBasics> Elements{get;set;}

	/*Constructors Utility Methods*/
	public XMLElement oFormatToXml()
	{
		XMLElement groupTag = new XMLElement( "group", null );
		
		groupTag.Attributes.Add( new XMLAttribute( "id", Id.ToString() ) );
		
		return groupTag;
	}
	
	/* MISC FUNCTIONS */
	//Turn on/off the group
	public bool activate( bool _bActivate )
	{
		for( int i = 0; i < Elements.Count; i++ )
		{
			Elements[i].activate( _bActivate );
		}
		
		for( int i = 0; i < Squares.Count; i++ )
		{
			Squares[i].activate( _bActivate );
		}
		
		return true;
	}	
	
	public bool create( bool _bCreate )
	{
		for( int i = 0; i < Elements.Count; i++ )
		{
			Elements[i].create( _bCreate );
		}
		
		for( int i = 0; i < Squares.Count; i++ )
		{
			Squares[i].create( _bCreate );
		}
		
		return true;
	}
}
