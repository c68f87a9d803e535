/*
 * Counts a level timer down each frame and shows it as minutes and seconds. Below ten seconds the
 * label turns red and a looping tick plays, and below one second the level fails. IncreaseTime
 * adds ten seconds with a power-up sound while time is not yet up, and lets the tick start again.
 */
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour {


    public GamePlayManager gameplayManager;
    public Text timerLabel;
    public float time;

    private Timer mytimer;

    public AudioClip timerTickTick;
    public AudioClip powerUp;


    private AudioSource audio;


    private float minutes;
    private float seconds;
    private bool isTimeUp;
    private bool timerBool;




    void Start () {
        
        timerBool = true;
        isTimeUp = false;
        audio = GetComponent<AudioSource>();
        audio.clip = timerTickTick;
	}

    void Update()
    {

        time -= Time.deltaTime;

        // With time 75.4, minutes is about 1.26 and seconds 15.4, both floored so the label shows
        // 01 : 15.
        minutes = time / 60;
        seconds = time % 60;

        timerLabel.text = string.Format("{0:00} : {1:00}", Mathf.Floor(minutes), Mathf.Floor(seconds));


        // True under 10 seconds remaining. timerBool makes the looping tick start once, and again after a time bonus.
        if (minutes < 1 && seconds < 10)
        {

            timerLabel.color = Color.red;
            if (timerBool == true)
            {
                timerBool = false;
                audio.clip = timerTickTick;
                audio.Play();
                audio.loop = true;
            }
        }


        // Together these mean time below 1, so the label reads 00 : 00 when the level fails;
        // isTimeUp limits LevelFailed to one call.
        if(minutes < 1 && seconds<1 && isTimeUp == false)
        {
            isTimeUp = true;
            audio.Stop();
            audio.loop = false;
            gameplayManager.LevelFailed();
        }

    }


    public void IncreaseTime()
    {
        if(isTimeUp == false)
        {
            
            audio.clip = powerUp;
            audio.Play();
            audio.loop = false;
            timerBool = true;
            time += 10;
        }
    }
}
