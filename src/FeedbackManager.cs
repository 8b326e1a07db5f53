using UnityEngine;
using System.Collections.Generic;

public class FeedbackManager : MonoBehaviour {
    // that class serves two purposes :
    // - give player a temporary feedback of a selected element ( ex : highlight trigged group )
    // - give player a continous feedback of the elements inactivity ( eg. state of constraint activation or gravity )
    private GUIScore ScoreFeedback { get; set; } // feedback when you connect elements or you create an element
    #region parameters
    // trigger feedback
    private Group m_oTriggedGroup;
    private List<GUITexture> m_aoTriggedOffscreenList;
    private float fTrigTimer;
    // activation feedback
    private Dictionary<GUITexture, float> m_oDicoActivation;
    private List<GameObject> m_oInactiveList;
    private GUITexture m_oGUITexActivation;
    // camera parameter
    private Vector3 m_vecCameraStart;
    private Vector3 m_vecCameraFinal;
    private int m_iZoomCamera;
    private float m_fFade;
    private float m_fTimerCamera;
    private bool m_bDoFinishZoom;
    #endregion

    #region class methods
    #region trigger
    public void setTrigged(Group _group, ElemTrigger _trigger)
    {
        // called when the player select a trigger or an element of the group target of the trigger 
        removeAllTrigged(); // render to normal triggered elements

        // a copy of the group, so the trigger shown with it does not join the group itself
        m_oTriggedGroup = new Group();
        m_oTriggedGroup.Elements.AddRange(_group.Elements);
        m_oTriggedGroup.Squares.AddRange(_group.Squares);
        m_oTriggedGroup.Elements.Add(_trigger);
        foreach (ElemBasics elem in m_oTriggedGroup.Elements)
        {
            if (!elem.renderer.isVisible)
            {
                Vector2 pos = Camera.main.WorldToViewportPoint(elem.transform.position);
                pos.x = Mathf.Clamp01(pos.x);
                pos.y = Mathf.Clamp01(pos.y);
                GUITexture tex = Instantiate(Resources.Load("Prefabs/GUITextureOffscreen", typeof(GUITexture))) as GUITexture;
                tex.transform.position = new Vector3(pos.x, pos.y, 0);
                m_aoTriggedOffscreenList.Add(tex);
            }
        }
        foreach (SqNeutral sq in m_oTriggedGroup.Squares)
        {
            if (!sq.renderer.isVisible)
            {
                Vector2 pos = Camera.main.WorldToViewportPoint(sq.transform.position);
                pos.x = Mathf.Clamp01(pos.x);
                pos.y = Mathf.Clamp01(pos.y);
                GUITexture tex = Instantiate(Resources.Load("Prefabs/GUITextureOffscreen", typeof(GUITexture))) as GUITexture;
                tex.transform.position = new Vector3(pos.x, pos.y, 0);
                m_aoTriggedOffscreenList.Add(tex);
            }
        }
    }
    public void removeAllTrigged()
    {
        foreach (ElemBasics elem in m_oTriggedGroup.Elements)
        {
            Color alphaColor = elem.renderer.material.color;
            Color gray = new Color(0.5f, 0.5f, 0.5f, alphaColor.a);
            elem.renderer.material.color = gray;
            if (elem.Base)
            {
                elem.Base.renderer.material.color = gray;
            }
        }
        foreach (SqNeutral sq in m_oTriggedGroup.Squares)
        {
            Color alphaColor = sq.renderer.material.color;
            Color gray = new Color(0.5f, 0.5f, 0.5f, alphaColor.a);
            sq.renderer.material.color = gray;
        }
        m_oTriggedGroup = new Group();
        foreach (GUITexture tex in m_aoTriggedOffscreenList)
        {
            Destroy(tex.gameObject);
        }
        m_aoTriggedOffscreenList.Clear();
    }
    private void feedbackTriggedGroup()
    {
        // player see a continue feedback for your triggered group
        if (m_oTriggedGroup.Elements != null)
        {
            float alpha = 1;
            if (fTrigTimer < 0.5f)
            {
                alpha -= 0.5f - fTrigTimer;
            }
            else
            {
                alpha -= fTrigTimer - 0.5f;
            }
            foreach (ElemBasics elem in m_oTriggedGroup.Elements)
            {
                Color alphaColor = elem.renderer.material.color;
                Color alphaGray = new Color(alpha, alpha, alpha, alphaColor.a);
                elem.renderer.material.color = alphaGray;
                if (elem.Base)
                {
                    elem.Base.renderer.material.color = alphaGray;
                }
            }
            foreach (SqNeutral sq in m_oTriggedGroup.Squares)
            {
                Color alphaColor = sq.renderer.material.color;
                Color alphaGray = new Color(alpha, alpha, alpha, alphaColor.a);
                sq.renderer.material.color = alphaGray;
            }
            foreach (GUITexture tex in m_aoTriggedOffscreenList)
            {
                Color alphaColor = tex.color;
                alphaColor.a = alpha - 0.5f;
                tex.color = alphaColor;
            }
            fTrigTimer += Time.deltaTime;
            if (fTrigTimer > 1)
            {
                fTrigTimer--;
            }
        }
    }
    #endregion
    #region naming
    public void selectedElemToFeedback(ElemBasics _elem)
    {
        // it's a common usage which determine which feedback will be displayed with the selected element
        stopAnyTempFeedback(); // only one feedback at once
        if (_elem.Type == eElemType.Trigger)
        {
            setTrigged(((ElemTrigger)_elem).GroupReference, (ElemTrigger)_elem);
        }
    }
    public void stopAnyTempFeedback()
    {
        removeAllTrigged();
    }
    #endregion
    #region activation
    public void activation(Group _group, bool _activate)
    {
        for (int i = 0; i < _group.Elements.Count; ++i)
        {
            ElemBasics elem = _group.Elements[i];
            activation(elem, _activate);
        }
        for (int i = 0; i < _group.Squares.Count; ++i)
        {
            SqNeutral sq = _group.Squares[i];
            activation(sq, _activate);
        }
    }
    public void activation(ElemBasics _elem, bool _activate)
    {
        // it's a special usage reserved for class Constraint.cs, it's to manage activation feedback
        GameObject elem = _elem.gameObject;
        int findElem = m_oInactiveList.IndexOf(elem);
        if (_activate && findElem != -1)
        {
            m_oInactiveList.RemoveAt(findElem);
            _elem.setCage(false); // reactivating mesh

            Vector3 pos = Camera.main.WorldToViewportPoint(_elem.transform.position);
            if (pos.x > -1 && pos.x < 2 && pos.y > -1 && pos.y < 2)
            {
                // instantiate prefabs
                GUITexture ativationFeedback = Instantiate(m_oGUITexActivation, pos, Quaternion.identity) as GUITexture;
                m_oDicoActivation.Add(ativationFeedback, 0);
            }
        }
        else if ( !_activate && findElem == -1 )
        {
            m_oInactiveList.Add(elem);

            _elem.setCage(true); // deactivating mesh

            Vector3 pos = Camera.main.WorldToViewportPoint(_elem.transform.position);
            if ( pos.x > -1 && pos.x < 2 && pos.y > -1 && pos.y < 2)
            {
                // instantiate prefabs
                GUITexture ativationFeedback = Instantiate(m_oGUITexActivation, pos, Quaternion.identity) as GUITexture;
                m_oDicoActivation.Add(ativationFeedback, 0);
            }
        }
    }
    public void activation(SqNeutral _square, bool _activate)
    {
        // it's a special usage reserved for class Constraint.cs, it's to manage activation feedback
        GameObject sq = _square.gameObject;
        int findSq = m_oInactiveList.IndexOf(sq);
        if (_activate)
        {
            // change texture
            _square.GetComponent<MeshFilter>().mesh.uv = SqNeutral.AtlasUVs[(int)eColor.grey];

            if (findSq != -1)
            {
                m_oInactiveList.RemoveAt(findSq);
                
                Vector3 pos = Camera.main.WorldToViewportPoint(_square.transform.position);
                if (pos.x > -1 && pos.x < 2 && pos.y > -1 && pos.y < 2)
                {
                    // instantiate prefabs
                    GUITexture ativationFeedback = Instantiate(m_oGUITexActivation, pos, Quaternion.identity) as GUITexture;
                    m_oDicoActivation.Add(ativationFeedback, 0);
                }
            }
        }
        else
        {
            // change texture
            _square.GetComponent<MeshFilter>().mesh.uv = SqNeutral.AtlasUVs[(int)eColor.neutral];

            if (findSq == -1)
            {
                m_oInactiveList.Add(sq);

                Vector3 pos = Camera.main.WorldToViewportPoint(_square.transform.position);
                if (pos.x > -1 && pos.x < 2 && pos.y > -1 && pos.y < 2)
                {
                    // instantiate prefabs
                    GUITexture ativationFeedback = Instantiate(m_oGUITexActivation, pos, Quaternion.identity) as GUITexture;
                    m_oDicoActivation.Add(ativationFeedback, 0);
                }
            }
        }
    }
    private void feedbackActivity()
    {
        Dictionary<GUITexture, float> newDico = new Dictionary<GUITexture, float>(m_oDicoActivation);
        foreach (KeyValuePair<GUITexture, float> pair in m_oDicoActivation)
        {
            float newTimer = pair.Value;
            newTimer += Time.deltaTime;
            GUITexture key = pair.Key;
            if (newTimer > 1)
            {
                newDico.Remove(key);

                Destroy(key.gameObject);
            }
            else
            {
                float constracting = 1 - newTimer;
                Rect inRect = pair.Key.pixelInset;
                inRect.x += -constracting / 2;
                inRect.y += -constracting / 2;
                inRect.width += constracting;
                inRect.height += constracting;
                pair.Key.pixelInset = inRect;

                float alpha = constracting * 1.5f;
                if (alpha < 1)
                {
                    Color col = pair.Key.color;
                    col.a = alpha;
                    pair.Key.color = col;
                }
                newDico[pair.Key] = newTimer;
            }
        }
        m_oDicoActivation = newDico;
    }
    #endregion
    #region endLevelFeedback
    public void prepareFinishZoom()
    {
        m_vecCameraStart = GlobalVariables.cameraManager.transform.position;

        int width = LevelManager.CurrentLevel.LevelMap.Width;
        int length = LevelManager.CurrentLevel.LevelMap.Length;

        float xpos = (width - 1) / 2.0f;
        float zpos = (length - 1) / 2.0f;
        float ypos = xpos * 2;

        if (zpos > xpos)
            ypos = zpos * 2;

        m_vecCameraFinal = new Vector3(xpos, ypos, zpos);
        m_iZoomCamera = Mathf.RoundToInt(GlobalVariables.cameraManager.CurrentZoom);
        m_fFade = 1;
        m_fTimerCamera = 0;
        m_bDoFinishZoom = true;

        AudioManager audioManager = GlobalVariables.audioManager;
        audioManager.StopAllInGameSources();
        audioManager.playSound(eSoundsType.Victory, GlobalVariables.levelManager.audio);
    }
    private void doFinishZoom()
    {
        m_fTimerCamera += Time.deltaTime;

        if (m_fTimerCamera > 1)
        {
            m_fFade = 1 - Mathf.Sin((m_fTimerCamera-1) * 2 * Mathf.PI);

            if (m_fTimerCamera > 1.5f)
            {
                m_bDoFinishZoom = false; // the timer finish the move camera by painting background in black 
            }
        }
        else
        {
            float relativeStep = Mathf.Sin(m_fTimerCamera * Mathf.PI / 2.0f);

            int zoom = m_iZoomCamera + (int)((GlobalVariables.cameraManager.MinZoom - m_iZoomCamera) * relativeStep);

            float x = m_vecCameraStart.x + ((m_vecCameraFinal.x - m_vecCameraStart.x) * relativeStep );
            float y = m_vecCameraStart.y + ((m_vecCameraFinal.y - m_vecCameraStart.y) * relativeStep );
            float z = m_vecCameraStart.z + ((m_vecCameraFinal.z - m_vecCameraStart.z) * relativeStep );


            CameraManager man = GlobalVariables.cameraManager;
            man.CurrentZoom = zoom;
            man.transform.position = new Vector3(x, y, z);
        }
    }
    #endregion
    #endregion
    #region UnityMethods
    void Awake()
    {
        clear();
        GlobalVariables.feedbackManager = this;
    }
    // Use this for initialization
    void Start()
    {
        ScoreFeedback = GlobalVariables.resourcesLoader.m_oScoreFeedback;
    }
	public void clear()
	{
		m_oTriggedGroup = new Group();
		m_aoTriggedOffscreenList = new List<GUITexture>();
		fTrigTimer = 0;

		m_oInactiveList = new List<GameObject>();
		m_oDicoActivation = new Dictionary<GUITexture, float>();
		m_oGUITexActivation = Resources.Load("Prefabs/GUITextureActivation", typeof(GUITexture)) as GUITexture;

		m_vecCameraStart = m_vecCameraFinal = Vector3.zero;
		m_iZoomCamera = 0;
		m_fTimerCamera = 0;
		m_bDoFinishZoom = false;
	}
    // Update is called once per frame
    void Update()
    {
        feedbackTriggedGroup();
        feedbackActivity();

        if (m_bDoFinishZoom)
        {
            doFinishZoom();
        }

        if (GlobalVariables.HUDManager && GlobalVariables.HUDManager.CurrentHUDDisplayed == eHUDType.LevelEnd)
        {
            HUDLevelEnd hud = GlobalVariables.HUDManager.HUDS[eHUDType.LevelEnd] as HUDLevelEnd;
            hud.updateScoring();
        }
    }
    public void transition()
    {
        if (m_bDoFinishZoom)
        {
            GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, m_fFade);
        }
    }

    public void setScoreFeedback(Vector3 _pos, string _sScore)
    {
#if UNITY_IPHONE || UNITY_ANDROID

#else
        Vector3 p = new Vector3(0, 0, 0);
        p     = Camera.main.WorldToScreenPoint(_pos); //du 3D on passe en 2D

        Vector3 newPos = new Vector3(p.x / Screen.width, p.y / Screen.height, 1);

        GUIScore score = Instantiate(ScoreFeedback, newPos, Quaternion.identity) as GUIScore;
        score.Score = "+" + _sScore;
        score.Size = 0.25f;
#endif
    }
    public void setScoreFeedback(Vector3 _pos, string _sScore, float _fSize)
    {
#if UNITY_IPHONE || UNITY_ANDROID

#else
        Vector3 p = new Vector3(0, 0, 0);
        p = Camera.main.WorldToScreenPoint(_pos); //du 3D on passe en 2D

        Vector3 newPos = new Vector3(p.x / Screen.width, p.y / Screen.height, 1);

        GUIScore score = Instantiate(ScoreFeedback, newPos, Quaternion.identity) as GUIScore;
        score.Score = "+" + _sScore;
        score.Size = _fSize;
#endif
    }
    #endregion
}
