using UnityEngine;
using UnityEngine.SceneManagement;

public class music : MonoBehaviour
{

    public static music Instance {
      get{
        return instance;
      }
    }
    private static music instance = null;
    private AudioSource[] _audioSource;
    private int index;
    private int highNum;
    private int prevIndex;
    public GameObject musicPlayer;
    private bool playing;

    //this is a singleton! this means it only spawns one.
    //it persists across scenes; extra copies are destroyed

    void Awake(){
        // A copy loaded with a later scene destroys itself before touching any state.
        if (instance != null && instance != this) {
      Destroy(this.gameObject);
      return;
    }
    else {
      instance = this;
    }
        _audioSource = GetComponents<AudioSource>();
        highNum = _audioSource.Length;
        index = 0;
        prevIndex = 0;
        // Keeps this player alive across scene loads so the music continues.
        DontDestroyOnLoad(this.gameObject);
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        //music should not play in main menu, destroy it if main menu
        if (SceneManager.GetActiveScene().name == "Main menu" || SceneManager.GetActiveScene().name == "cutscene2"){
                // Once this copy is destroyed, the next scene's copy can take over as instance.
                Destroy(gameObject);
            }
        //go to next song if current song is done playing
        //music has 3 songs in a list; iterate through one; if last song play first etc. etc.
        //play first song after last is done playing
        if (_audioSource[index].isPlaying == false && Application.isFocused == true){
            if (index < highNum-1){
                index+=1;
            }
            else{
                index = 0;
            }
            _audioSource[index].Play();
        }
    }
}
