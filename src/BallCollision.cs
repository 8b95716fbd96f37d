/*
 * Counts coins picked up during a run as the score. Hitting an obstacle stops the ball, shows the
 * death popup and saves the highscore and the lifetime coin total in PlayerPrefs. Coins count only
 * while the movement component is still enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class BallCollision : MonoBehaviour
{
    public BallMovement movement;

    private int score;
    private int highscore;
    public Text scoreText;
    public Text coinsText;
    public Text HighscoreText;
    private float totalCoins;

    public AudioSource[] sounds;
    public AudioSource hitSound;
    public AudioSource coinCollect;
    public AudioSource moveSound;
    public GameObject popupCanvas;

    // Get inspector access
    public TrailRenderer trail;


    // Start is called before the first frame update
    void Start()
    {
        score = 0;
        setScoreText();
        // The first three AudioSource components on this object, in component order, become the
        // hit, coin and move sounds, so fewer than three would throw here.
        sounds = GetComponents<AudioSource>();
        hitSound = sounds[0];
        coinCollect = sounds[1];
        moveSound = sounds[2];
    }

    // Update is called once per frame
    void Update()
    {
    }

    /*COLLISION DETECTION*/
    private void OnCollisionEnter(Collision info)
    {
        if (info.collider.tag == "Obstacle")
        {
            // Disabling movement stops the ball and also blocks any later coin pickups.
            movement.enabled = false;
            hitSound.Play();
            trail.emitting = false;
            openPopup();
        }
        Debug.Log(info.collider.name);
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Coins") && movement.enabled == true)
        {
            coinCollect.Play();
            other.gameObject.SetActive(false);
            score = score + 1;
            Debug.Log(score);
            setScoreText();
        }
    }
    // Score display on UI text input
    private void setScoreText()
    {
        scoreText.text = "Score: " + score.ToString();
    }
    //open pop up upon death
    public void openPopup()
    {
        popupCanvas.SetActive(true);
        if(PlayerPrefs.GetFloat("highscore") < score){
            // With a stored best of 7, a run of 9 saves 9, while a run of 5 leaves 7.
            PlayerPrefs.SetFloat("highscore", score);
        }
        HighscoreText.text = "Highscore: " + PlayerPrefs.GetFloat("highscore");
        Debug.Log("Highscore: " + PlayerPrefs.GetFloat("highscore"));

        totalCoins = PlayerPrefs.GetFloat("totalCoins");
        // Each call adds this run's score to the saved coin total.
        PlayerPrefs.SetFloat("totalCoins", totalCoins + score);

        Debug.Log("Coins: " + PlayerPrefs.GetFloat("totalCoins"));
        coinsText.text = "Total Coins: " + PlayerPrefs.GetFloat("totalCoins");
    }
}
