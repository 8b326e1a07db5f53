/*
 * Builds one package's ordered list of levels from its XML node, one Level per child element, and
 * returns them by index.
 */
using System.Collections.Generic;

public class LevelTable
{
	private List<Level> m_aoLevels ;
	
	private Package m_oParentPackage;

	public LevelTable(IXMLNode xmlRoot, Package _ParentPackage) {
		m_oParentPackage = _ParentPackage;
		loadTable(xmlRoot);
	}
	
	public void loadTable(IXMLNode xmlRoot) {
		m_aoLevels = new List<Level>();
		// Level numbers are 1-based in document order, and each Level constructor reads that
		// level's own XML file.
		for(int i=0; i<xmlRoot.Children.Count; ++i) {
			XMLElement level_el = (XMLElement) xmlRoot.Children[i];
			
			string str_id = level_el.value;
			
			Level cur_level = new Level(str_id, i+1, m_oParentPackage);

			XMLAttribute tuto_att = level_el.Attributes.Find(att => att.name == "tuto");
			// When no attribute matches, Find returns the type's default, and a null name means no
			// tutorial.
			if(tuto_att.name != null) {
				XMLAttribute tut_frames = level_el.Attributes.Find(att => att.name == "frames");
				// A level with a tutorial must also have an integer frames attribute, or this line
				// throws.
				cur_level.setTuto(tuto_att.value, int.Parse(tut_frames.value));
			}
			
			m_aoLevels.Add(cur_level);
		}
	}
	
	public int Count
	{
		get { return m_aoLevels.Count; }
	}
	
	public Level GetAt(int _index)
	{
		// An index past the end returns null, but a negative index reaches the List indexer, which
		// throws.
		if ( m_aoLevels.Count > _index )
			return m_aoLevels[_index] ;
		return null ;
	}
}
