/*
 * Handles the mouse for the level editor. Each frame it casts a ray from the cursor to find the
 * hovered square and element. On a left-button release it turns them into a select, move or clone
 * action, or in group mode hands the pick to EditorManager. The state lives in public static
 * fields, so other editor code reads and sets the same hover, selection, moving and cloning
 * targets and the group flag.
 */
using UnityEngine;

public class EditorInputManager : MonoBehaviour
{
	public static ElemBasics m_oHoveredElement = null;
	public static SqNeutral m_oHoveredSquare = null;
	public static SqNeutral m_oSelectedSquare = null;
	public static ElemBasics m_oSelectedElement = null;
	public static ElemBasics m_oMovingElement = null;
	public static ElemBasics m_oCloningElement = null;
	public static bool m_bGroupSelection = false;

	private void Start()
	{

	}

	// Update is called once per frame
	private void Update()
	{
		// Hitting an element takes its linked square. Hitting neither a square nor an element uses
		// the hit object's floored x and z as grid indexes when they fall inside the map. Hover
		// values are not cleared when the ray misses or lands outside, so the last hover stays in
		// effect.
		if (LevelManager.CurrentLevel == null) return;
		GameObject l_oElement = getElementOnPoint(Input.mousePosition.x, Input.mousePosition.y);
		if (l_oElement)
		{
			SqNeutral l_oSquare = l_oElement.GetComponent<SqNeutral>();
			if (l_oSquare)
			{
				m_oHoveredSquare = l_oSquare;
				m_oHoveredElement = l_oSquare.Elem;
			}
			else
			{
				ElemBasics l_oElem = l_oElement.GetComponent<ElemBasics>();
				if (l_oElem)
				{
					m_oHoveredElement = l_oElem;
					m_oHoveredSquare = l_oElem.LinkedSquare;
				}
				else
				{
					int l_nX = Mathf.FloorToInt(l_oElement.transform.position.x);
					int l_nZ = Mathf.FloorToInt(l_oElement.transform.position.z);
					if (l_nX >= 0 && l_nX < LevelManager.CurrentLevel.LevelMap.Width && l_nZ >= 0
						&& l_nZ < LevelManager.CurrentLevel.LevelMap.Length)
					{
						m_oHoveredSquare = LevelManager.CurrentLevel.LevelMap.Grid[l_nX, l_nZ];
						m_oHoveredElement = m_oHoveredSquare.Elem;
					}
				}
			}
		}
		onMouseInput();
	}

	private void onMouseInput()
	{
		// Clicks over the editor GUI are dropped before any selection logic, group mode included.
		if (EditorManager.IsScreenPointOverGUI(Input.mousePosition.x, Input.mousePosition.y))return;
		
		if (m_bGroupSelection)
		{
			groupSelection();
			return;
		}
		// Show the hovered square as the target while moving or cloning
		if (m_oMovingElement != null || m_oCloningElement != null)
		{
			if (m_oHoveredSquare != null)
			{
				EditorManager.setSelection(m_oHoveredSquare.gameObject);
			}
		}
		// A hovered element wins over its square, so the move and clone branches below run only
		// when no element is hovered and the hovered square is empty.
		if (Input.GetMouseButtonUp(0))
		{
			if (m_oHoveredElement != null)
			{
				m_oSelectedSquare = null;
				m_oMovingElement = null;
				m_oCloningElement = null;
				// Clicking the element that is already selected deselects it.
				if (m_oHoveredElement == m_oSelectedElement)
				{
					m_oSelectedElement = null;
					EditorManager.setSelection(null);
				}
				else
				{

					m_oSelectedElement = m_oHoveredElement;
					EditorManager.setSelection(m_oSelectedElement.gameObject);
					EditorManager.initElemParameters(m_oSelectedElement);
				}
			}
			else if (m_oHoveredSquare != null)
			{
				m_oSelectedElement = null;
				// Squares toggle the same way. A square holding an element selects that element
				// instead, without calling setSelection.
				if (m_oHoveredSquare == m_oSelectedSquare)
				{
					m_oSelectedSquare = null;
					EditorManager.setSelection(null);
				}
				else if (m_oHoveredSquare.Elem != null)
				{
					m_oSelectedSquare = null;
					m_oMovingElement = null;
					m_oCloningElement = null;
					m_oSelectedElement = m_oHoveredSquare.Elem;
					EditorManager.initElemParameters(m_oSelectedElement);
				}
				else if (m_oMovingElement != null)
				{
					// Moving or cloning uses up the pending action and leaves the moved or new
					// element selected.
					m_oMovingElement.moveToGridPoint(m_oHoveredSquare.X, m_oHoveredSquare.Z);
					EditorManager.setSelection(m_oMovingElement.gameObject);
					EditorManager.initElemParameters(m_oMovingElement);
					m_oSelectedElement = m_oMovingElement;
					m_oMovingElement = null;
					m_oSelectedSquare = null;
				}
				else if (m_oCloningElement != null)
				{
					ElemBasics l_oNewElement;
					m_oCloningElement.cloneToGridPoint(m_oHoveredSquare.X, m_oHoveredSquare.Z, out l_oNewElement);
					EditorManager.setSelection(l_oNewElement.gameObject);
					EditorManager.initElemParameters(l_oNewElement);
					m_oSelectedElement = l_oNewElement;
					m_oMovingElement = null;
					m_oCloningElement = null;
					m_oSelectedSquare = null;
				}
				else
				{
					m_oSelectedSquare = m_oHoveredSquare;
					EditorManager.setSelection(m_oSelectedSquare.gameObject);
				}
			}
		}
	}

	private void groupSelection()
	{
		// Single-selection state is cleared every frame while group mode is on.
		m_oSelectedSquare = null;
		m_oSelectedElement = null;
		m_oMovingElement = null;
		m_oCloningElement = null;

		if (Input.GetMouseButtonUp(0))
		{
			// The ray is cast again on release, and an element is checked before a square, the
			// reverse of Update's order.
			GameObject l_oElement = getElementOnPoint(Input.mousePosition.x, Input.mousePosition.y);
			if (l_oElement)
			{
				ElemBasics l_oElem = l_oElement.GetComponent<ElemBasics>();
				if (l_oElem)
				{
					Debug.Log("Elem : " + l_oElem);
					// m_oHoveredElement must be set before handleElementInGroup is called.
					m_oHoveredElement = l_oElem;
					EditorManager.handleElementInGroup();
				}
				else
				{
					SqNeutral l_oSquare = l_oElement.GetComponent<SqNeutral>();
					if (l_oSquare)
					{
						Debug.Log("Square : " + l_oSquare);
						m_oHoveredSquare = l_oSquare;
						EditorManager.handleSquareInGroup();
					}
					else
					{
						int l_nX = Mathf.FloorToInt(l_oElement.transform.position.x);
						int l_nZ = Mathf.FloorToInt(l_oElement.transform.position.z);
						if (l_nX >= 0 && l_nX < LevelManager.CurrentLevel.LevelMap.Width && l_nZ >= 0
							&& l_nZ < LevelManager.CurrentLevel.LevelMap.Length)
						{
							// Falls back to the grid square under the hit object and passes on
							// only its element, if it has one.
							m_oHoveredElement = LevelManager.CurrentLevel.LevelMap.Grid[l_nX, l_nZ].Elem;
							if (m_oHoveredElement)
							{
								EditorManager.handleElementInGroup();
							}
						}
					}
				}
			}
		}
	}

	private GameObject getElementOnPoint(float _x, float _y)
	{
		// Casts from Camera.main through the screen point up to 1000 units and returns the first
		// hit collider's object, or null.
		Ray l_Ray = Camera.main.ScreenPointToRay(new Vector3(_x, _y, 0));
		RaycastHit l_objHit = new RaycastHit();
		if (Physics.Raycast(l_Ray, out l_objHit, 1000))
		{
			return l_objHit.collider.gameObject;
		}
		return null;
	}
}
