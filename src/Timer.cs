/*
 * Runs the countdown for a round and shows the time left as digit sprites. The round lasts 121 or
 * 61 seconds, depending on the "GameMode" preference. Update adds frame time only while the timer
 * is started and not paused. When time runs out, it reports the round's results through
 * AdminGoogle once, guarded by yaentro. It then either stores the result and loads the score
 * scene, or hands over to locateImages. Pause and resume also pause the background music, and the
 * "Music" preference mutes it.
 */
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour {

    public GameObject pauseScreen;
    public GameObject sounds;
    public GameObject puntaje;
    public GameObject menu;
    public GameObject locateImages;

    public bool start = false;
    public bool inProgress = false;
    public bool hasEnded = false;
    public bool ended = false;
    /// <summary>
    /// Set once the end-of-round handling has run, so it is not repeated on later frames.
    /// </summary>
    public bool yaentro = false;
    public float timeout;
    public float expiredTime;
    public Image Minute;
    public Image TenthSec;
    public Image Sec;
    public Sprite[] Sprites = new Sprite[10];
    AudioSource audio;
    public AudioClip[] songs = new AudioClip[3];

    /// <summary>
    /// Number of hits in the round, reported when the round ends. Only Start writes it in this
    /// class.
    /// </summary>
    public int hits;

    void Start()
    {
        hits = 0;
        if (PlayerPrefs.GetInt("GameMode") == 0)
        {
            StartTimer(121);
        }
        else
        {
            StartTimer(61);
        }
        pauseScreen.SetActive(false);
        audio = GetComponent<AudioSource>();
        // Plays one of the three songs, chosen at random.
        audio.clip = songs[Random.Range(0, 3)];
        audio.Play();
        tootgleAudio();
    }

    void Update()
    {
        if (start && inProgress)
        {
            expiredTime = expiredTime + Time.deltaTime;
            UpdateCounter();
            // The round ends on the first frame where the elapsed time passes the limit.
            if (expiredTime > timeout) {
                inProgress = false;
                hasEnded = true;
            }
        }
        if (hasEnded && !yaentro)
        {
            AdminGoogle.Instancia.RecibirInfoHits(hits);
            AdminGoogle.Instancia.RecibirInfoPartidas(1);

            if (PlayerPrefs.GetInt("GameMode") == 0)
            {
                // Packs the score and the time into one integer, e.g. score 250 and 121 seconds
                // give 250000 + 221 = 250221.
                int last_game = (((int) puntaje.GetComponent<Puntaje>().score) * 1000) + (((int)expiredTime) + 100);
                AdminGoogle.Instancia.RecibirInfoPuntos((int)puntaje.GetComponent<Puntaje>().score);
                AdminGoogle.Instancia.RecibirInfoTiempo(expiredTime);
                PlayerPrefs.SetInt("LastGame", last_game);
                Application.LoadLevel("score");
            }
            else
            {
                this.locateImages.GetComponent<locateImages>().FinJuego();
                GetComponent<AudioSource>().Pause();
                AdminGoogle.Instancia.MostrarVideo();
            }

            yaentro = true;
        }
    }

    void StartTimer(int seconds)
    {
        start = true;
        inProgress = true;
        hasEnded = false;
        timeout = seconds;
        expiredTime = 0;
    }

    public void PauseTimer()
    {
        inProgress = false;
        pauseScreen.SetActive(true);
        this.menu.GetComponent<menu>().updateSprites();
        GetComponent<AudioSource>().Pause();
        this.sounds.GetComponent<sounds>().Click();
    }

    public void ResumeTimer()
    {
        // Resuming after time has run out does nothing.
        if (start && expiredTime < timeout)
        {   
            inProgress = true;
            pauseScreen.SetActive(false);             
            GetComponent<AudioSource>().UnPause();
            this.sounds.GetComponent<sounds>().Click();
            tootgleAudio();
        }
    }

    void UpdateCounter()
    {
        // Seconds left, truncated. At 120 or more, only the minutes image is changed.
        int segundos = (int)(timeout - expiredTime);
        if (segundos >= 120)//  1 2 : 0  0
        {
            Minute.GetComponentInChildren<Image>().sprite = Sprites[2];
        }
        else if (segundos >= 60)//1  : 1  0
        {
            // Example: 75 seconds left gives minute 1, tens 1 and units 5.
            int tenth = (segundos-60) / 10;
            int units = (segundos-60) - (tenth * 10);

            Minute.GetComponentInChildren<Image>().sprite = Sprites[1];            
            TenthSec.GetComponentInChildren<Image>().sprite = Sprites[tenth];      
            Sec.GetComponentInChildren<Image>().sprite = Sprites[units];

        }
        else if (segundos < 60) // 0 : 5 9
        {
            int tenth = segundos / 10;
            int units = (segundos) - (tenth * 10);

            Minute.GetComponentInChildren<Image>().sprite = Sprites[0];            
            TenthSec.GetComponentInChildren<Image>().sprite = Sprites[tenth];            
            Sec.GetComponentInChildren<Image>().sprite = Sprites[units];
        }
    }

    public void tootgleAudio()
    {    
        // A "Music" value of 0 plays the sound, and any other value mutes it.
        if (PlayerPrefs.GetInt("Music") == 0)
        {
            audio.mute = false;
        }
        else
        {
            audio.mute = true;
        }   
    } 
}
