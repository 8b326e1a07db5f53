/*
 * Checks the game's XMLParser against the shapes its data files take. One case is a packages file
 * with a byte-order mark, declaration, comment, entities, single-quoted attributes and tags named
 * by digits. Others are a level file, text between tags, and a map written out and parsed back.
 * Trees are compared by node type, value, attributes in order and children, recursively. The last
 * tests check Condition.matchCondition and its -1 wildcard.
 */
using System.Collections.Generic;
using Xunit;

namespace Tests
{
	public class XmlParserTests
	{
		/// <summary>
		/// Tags such as &lt;0001&gt; are not valid XML names; the tests expect the parser to take
		/// them as element names all the same.
		/// </summary>
		const string PackagesXml = "\uFEFF<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<!-- two packages -->\n<packages>\n"
			+ "\t<package id=\"1\" name=\"First &amp; best\">\n\t\t<levels>\n"
			+ "\t\t\t<0001 tuto=\"intro\" frames=\"3\"/>\n\t\t\t<0002 />\n\t\t</levels>\n\t</package>\n"
			+ "\t<package id='2' name=\"Second\"><levels><0013/></levels></package>\n</packages>\n";

		const string LevelXml = "<level id=\"0001\" name=\"A &lt;b&gt;\" bonus=\"10\" >\n\t<map width=\"2\" length=\"1\">\n"
			+ "\t\t<grid>\n\t\t\t<square x=\"0\" y=\"0\" z=\"0\" visibility=\"1\" allowed=\"1\">\n\t\t\t\t<group id=\"3\"/>\n"
			+ "\t\t\t</square>\n\t\t\t<square x=\"1\" y=\"0\" z=\"0\" visibility=\"0\" allowed=\"1\"/>\n\t\t</grid>\n"
			+ "\t\t<events>\n\t\t\t<event requireAll=\"1\">\n\t\t\t\t<condition type=\"Target\" score=\"1\">\n"
			+ "\t\t\t\t\t<-1/>\n\t\t\t\t</condition>\n\t\t\t\t<effect type=\"Victory\" score=\"0\"/>\n\t\t\t</event>\n"
			+ "\t\t</events>\n\t\t<element id=\"0\" type=\"Source\" x=\"0\" y=\"0\" z=\"0\" direction=\"North\"/>\n\t</map>\n</level>";

		/// <summary>
		/// An element's value is its tag name and a text node's value is its text, so this lists
		/// either kind.
		/// </summary>
		static string Names(IXMLNode node)
		{
			List<string> names = new List<string>();
			foreach (IXMLNode child in node.Children) names.Add(child.value);
			return string.Join(",", names);
		}

		/// <summary>
		/// Attributes are joined in document order, so any comparison of these strings checks order
		/// too.
		/// </summary>
		static string Atts(IXMLNode node)
		{
			List<string> atts = new List<string>();
			foreach (XMLAttribute att in node.Attributes) atts.Add(att.name + "=" + att.value);
			return string.Join(",", atts);
		}

		static void AssertSameTree(IXMLNode expected, IXMLNode actual)
		{
			Assert.Equal(expected.type, actual.type);
			Assert.Equal(expected.value, actual.value);
			Assert.Equal(Atts(expected), Atts(actual));
			Assert.Equal(expected.Children.Count, actual.Children.Count);
			for (int i = 0; i < expected.Children.Count; i++) AssertSameTree(expected.Children[i], actual.Children[i]);
		}

		[Fact]
		public void PackagesFileReadsAsLoadPackagesAndLevelTableDo()
		{
			IXMLNode root = new XMLParser(PackagesXml).Parse();
			Assert.Equal("packages", root.value);
			Assert.Equal("package,package", Names(root));
			XMLElement first = (XMLElement)root.Children[0];
			Assert.Equal("id=1,name=First & best", Atts(first));
			Assert.Equal("2", first.Parent.Children[1].Attributes.Find(a => a.name == "id").value);
			IXMLNode table = first.Children[0];
			Assert.Equal("0001,0002", Names(table));
			XMLElement level = (XMLElement)table.Children[0];
			Assert.Equal("tuto=intro,frames=3", Atts(level));
			// List.Find returns the default value when nothing matches. A null name therefore
			// shows "tuto" is absent, and this only works without throwing because XMLAttribute is
			// a value type.
			Assert.Null(((XMLElement)table.Children[1]).Attributes.Find(a => a.name == "tuto").name);
			Assert.Equal("0013", root.Children[1].Children[0].Children[0].value);
		}

		[Fact]
		public void LevelFileReadsAsLevelAndMapDo()
		{
			IXMLNode root = new XMLParser(LevelXml).Parse();
			Assert.Equal("id=0001,name=A <b>,bonus=10", Atts(root));
			XMLElement map = (XMLElement)root.Children.Find(n => n.value == "map");
			Assert.Equal("width=2,length=1", Atts(map));
			Assert.Equal("grid,events,element", Names(map));
			IXMLNode grid = map.Children[0];
			Assert.Equal("x=0,y=0,z=0,visibility=1,allowed=1", Atts(grid.Children[0]));
			Assert.Equal("group", Names(grid.Children[0]));
			Assert.Empty(grid.Children[1].Children);
			// The path is map, then events, then event, then condition. The condition's child
			// <-1/> is an element whose name is -1.
			IXMLNode condition = map.Children[1].Children[0].Children[0];
			Assert.Equal("-1", Names(condition));
			Assert.Equal(XMLNodeType.Element, condition.Children[0].type);
		}

		[Fact]
		public void TextBetweenTagsIsATextChild()
		{
			IXMLNode root = new XMLParser("<a> x &amp; y <b/></a>").Parse();
			Assert.Equal(XMLNodeType.Text, root.Children[0].type);
			// The text " x &amp; y " comes back trimmed and decoded as "x & y".
			Assert.Equal("x & y", root.Children[0].value);
			Assert.Equal("b", root.Children[1].value);
		}

		[Fact]
		public void WrittenMapParsesBackToTheSameTree()
		{
			XMLElement map = (XMLElement)new XMLParser(LevelXml).Parse().Children[0];
			// The quotes, < and & in the attribute value check escaping on write. The children -1
			// and 12 use both constructor forms.
			XMLElement effect = new XMLElement("effect", null);
			effect.Attributes.Add(new XMLAttribute("type", "Show \"<&>\""));
			effect.Children.Add(new XMLElement("-1", null));
			effect.Children.Add(new XMLElement("12"));
			map.Children[1].Children[0].Children.Add(effect);

			string written = map.writeXMLstring(1);
			// Wrapping in <level> gives the written map a single root. The rewritten string must
			// equal the first one, so writing is stable.
			XMLElement back = new XMLParser("<level>\n" + written + "</level>").Parse();
			AssertSameTree(map, back.Children[0]);
			Assert.Equal(written, back.Children[0].writeXMLstring(1));
		}

		/// <summary>
		/// A stored -1 matches 5, equal values match, and 4 does not match 5. An update of -1 does
		/// not match a stored 5, so the wildcard works only from the stored side.
		/// </summary>
		[Theory]
		[InlineData(-1, 5, true)]
		[InlineData(5, 5, true)]
		[InlineData(4, 5, false)]
		[InlineData(5, -1, false)]
		public void StoredMinusOneMatchesAnyParameter(int stored, int update, bool matches)
		{
			Condition oStored = new Condition(eEventConditionType.Target, 0, 1, new List<int> { stored });
			Condition oUpdate = new Condition(eEventConditionType.Target, 1, 0, new List<int> { update });
			Assert.Equal(matches, oUpdate.matchCondition(oStored));
		}

		[Fact]
		public void WildcardDoesNotMatchAnotherType()
		{
			Condition oUpdate = new Condition(eEventConditionType.Target, 1, 0, new List<int> { 5 });
			// Type is checked as well: a stored Hit condition with -1 still rejects a Target
			// update.
			Assert.False(oUpdate.matchCondition(new Condition(eEventConditionType.Hit, 0, 1, new List<int> { -1 })));
		}
	}
}
