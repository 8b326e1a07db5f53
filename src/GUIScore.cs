/*
 * Shows a floating score text that drifts upward, fades out over 0.7 seconds and then destroys
 * itself. Score and Size must be set before Start copies them into the two text children.
 */
using UnityEngine;

public class GUIScore : MonoBehaviour {

    #region properties
    public Vector3 CurrentPosition { get; set; }
    public float DestructionTime { get; set; }
    public string Score { get; set; }
    public float CurrentAlpha { get; set; }
    public float Size { get; set; }
    public GUIText FronText { get; set; }
    public GUIText BackText { get; set; }
    #endregion

    #region methods
    
    void Start() {
        CurrentPosition = transform.position;
        DestructionTime = Time.time + 0.7f; //0.7 secondes

        // Child 0 is the black backing text, scaled 0.01 larger than the green front text in child
        // 1, which gives it an outline.
        BackText = transform.GetChild(0).gameObject.guiText;
        BackText.text = Score;
        BackText.transform.localScale = new Vector3(Size + 0.01f, Size + 0.01f, 1.0f);

        FronText = transform.GetChild(1).gameObject.guiText;
        FronText.text = Score;
        FronText.transform.localScale = new Vector3(Size, Size, 1.0f);
        CurrentAlpha = 1;
    }

    
    void Update() {
        CurrentPosition += Vector3.up * Time.deltaTime * 0.01f;
        transform.position = CurrentPosition;
        
        // The alpha falls linearly from 1 to 0. With 0.35 seconds left, it is 0.35 / 0.7 = 0.5.
        CurrentAlpha = (DestructionTime - Time.time) / 0.7f;
        BackText.material.color = new Color(0,0,0, CurrentAlpha);
        FronText.material.color = new Color(0, 1, 0.1f, CurrentAlpha);
        
        if(Time.time > DestructionTime)
            Destroy(gameObject);
    }
    #endregion
}
