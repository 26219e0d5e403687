using UnityEngine;

/// <summary>
/// Records the level reached whenever a level scene loads.
/// </summary>
public class levelManager : MonoBehaviour {

    public float levelNum;

    void Awake() {
        if (!PlayerPrefs.HasKey("highestLevel")){
            PlayerPrefs.SetFloat("highestLevel", levelNum);
        }

        // Only raises the saved value, so replaying an earlier level never locks later ones.
        if (levelNum > PlayerPrefs.GetFloat("highestLevel")) {
            PlayerPrefs.SetFloat("highestLevel", levelNum);
        }
    }

    // Use this for initialization
    void Start () {
    }

    // Update is called once per frame
    void Update () {
    }
}
