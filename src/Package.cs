/*
 * Loads the level packages listed in the Resources text asset XML/Packages into the game manager's
 * package list, one Package per top-level XML child. Each package reads its id, name and level
 * table from its node, then has the save manager apply stored progress.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;


/********************************************************
*	Game Element that represents a Package of levels
********************************************************/
public class Package
{
	public int ID{get;set;}
	public string Name{get;set;}
	public LevelTable Levels{get;set;}
    public bool Locked { get; set; }

    private Package(XMLElement child)
    {
        LoadPackage(child);
        // Saved data is applied after LoadPackage, so it sees the id, name and levels already
        // read.
        GlobalVariables.saveManager.loadPackage(this);
    }

    public int getBadgesNumber()
    {
        int nbBadge = 0;
        for (int index = 0; index < Levels.Count; index++)
        {
            Level lvl = Levels.GetAt(index);
            for (int starIndex = 0; starIndex < 3; starIndex++)
            {
                // A badge counts for each of the level's first three star slots equal to exactly
                // 1; any other value adds nothing.
                nbBadge += (lvl.Stars[starIndex] == 1 ? 1 : 0);
            }
        }
        return nbBadge;
    }

		public void LoadPackage(XMLElement child)
		{
            XMLAttribute _attr =
                child.Attributes.Find(att => att.name == "id");

            ID = Int32.Parse(_attr.value);


            _attr =
                child.Attributes.Find(att => att.name == "name");

            Name = _attr.value;

            Levels = new LevelTable(child.Children[0], this);
		} 
		
		public static void LoadPackages()
		{
            TextAsset bindata = (TextAsset)Resources.Load("XML/Packages", typeof(TextAsset));
            string read = bindata.text;
            XMLParser parser = new XMLParser(read);
            IXMLNode oDocument = parser.Parse();
            List<Package> packageList = GlobalVariables.gameManager.Packages;

            foreach (XMLElement child in oDocument.Children)
            {
                // Packages are appended; the list is not cleared first.
                packageList.Add(new Package(child));
            }
		}
}
