using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class inGameMenu : MonoBehaviour {

    KeyCode myKey;

    // Use this for initialization
    void Start()
    {
        // Escape is the only value set. Update reads no input.
        myKey = KeyCode.Escape;
    }

    // Update is called once per frame
    void Update () {
    }
}
