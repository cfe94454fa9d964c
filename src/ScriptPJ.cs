/*
 * Controls the player character: taps jump only while Playing, enemy hits cause death, final and
 * animal triggers lead to victory, and floor contact adjusts gravity and animator flags. It writes
 * gameState and ganar on the shared ScriptControlGame, which reacts in its own Update, and one
 * AudioSource plays every effect clip.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ScriptPJ : MonoBehaviour
{
    Rigidbody2D rb;
    public float upForce = 200.0f;
    Animator animator;
    public ScriptControlGame scrControlGame;
    public GameObject animal;
    public GameObject GOGeneratorSmoke;
    public float offsetXSmoke = 4;
    public bool nivel1;
    public bool nivel2;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        // Kinematic until Playing, so the character does not fall during the intro animation.
        rb.isKinematic = true;
        animator = GetComponent<Animator>();
        audioPJ = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        if (scrControlGame.gameState == GameState.Playing)
        {
            rb.isKinematic = false;
            if (Input.GetMouseButtonDown(0))
            {
                // Zeroing velocity first makes every jump the same height, so a fall does not eat
                // into the upForce of 200.
                rb.velocity = Vector2.zero;
                rb.AddForce(new Vector2(0, upForce));
                animator.SetTrigger("PJJump");
            }
        }
        else
        {
            // Keeps physics on once victory starts, so gravity and forces still act during the
            // ending.
            if (scrControlGame.gameState == GameState.PreVictory||scrControlGame.gameState==GameState.Victory || scrControlGame.gameState == GameState.AfterVictory)
            {
                rb.isKinematic = false;
            } 
        }

    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        //colision con enemigo
        if (collision.gameObject.tag == "Colisioners" &&scrControlGame.gameState==GameState.Playing)
        {
            scrControlGame.gameState = GameState.Die;
            rb.gravityScale = 0;
            rb.velocity = Vector2.zero;
            rb.isKinematic = true;
            Destroy(collision.gameObject);
            SoundDie();
            // When nivel1 is false the second death animation plays, including when neither flag
            // was set.
            if (nivel1)
            {
                animator.SetTrigger("Muerte");
            }
            else
            {
                animator.SetTrigger("Muerte2");
            }
        }
        //collision con el suelo
        if (collision.gameObject.tag == "ColliderFloor")
        {
            if (scrControlGame.gameState == GameState.Playing||scrControlGame.gameState==GameState.PreVictory) {
                animator.SetBool("TierraSigueTocada", true);
                // Halves gravity while touching the floor: 0.4 here against 0.8 once contact ends.
                rb.gravityScale = 0.4f;
            }
        }
       
    }
    private void OnCollisionExit2D(Collision2D collision)
    {
        
        if (collision.gameObject.tag == "ColliderFloor")
        {
            if (scrControlGame.gameState == GameState.Playing || scrControlGame.gameState == GameState.PreVictory) {
                animator.SetBool("TierraSigueTocada", false);
                rb.gravityScale = 0.8f;
            }
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        //activar la fnalizacion del nivel
        if (collision.gameObject.tag == "ColliderFinal")
        {
            // ScriptControlGame then sends ActiveChangePosition to the set every frame in this
            // state.
            scrControlGame.gameState = GameState.PreVictory;
        }

        //collisionadores de ganar
        if (collision.gameObject.tag == "Animal")
        {
            // ScriptControlGame turns this into Victory on its next Update and keeps doing so
            // until UIActiveFinal clears it.
            scrControlGame.ganar = true;
            rb.velocity = Vector2.zero;
            Invoke("StartAnimationSmoke",0);            
        }

        // colisionador para activar animaciones de terminar de saltar 
        if (collision.gameObject.tag == "ColliderPreFloor")
        {
            if (scrControlGame.gameState == GameState.Playing || scrControlGame.gameState == GameState.PreVictory)
            {
                animator.SetBool("TierraTocada", true);
            }
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "ColliderPreFloor")
        {
            if (scrControlGame.gameState == GameState.Playing || scrControlGame.gameState == GameState.PreVictory)
            {
                animator.SetBool("TierraTocada", false);
            }
        }
    }

    /// <summary>
    /// Spawns smoke, disables both colliders so nothing more is hit, stops gravity and starts the
    /// animal's win animation.
    /// </summary>
    public void StartSmoke()
    {
        GOGeneratorSmoke.SendMessage("GenerarSmoke");
        gameObject.GetComponent<BoxCollider2D>().enabled = false;
        gameObject.GetComponent<CapsuleCollider2D>().enabled = false;
        rb.gravityScale = 0;
        animal.SendMessage("AnimacionAnimalGanar");
    }

    public void StartAnimationSmoke()
    {
        animator.SetTrigger("PJVictory");
    }

    public void UIActiveFinal()
    {
        // Clearing ganar first matters: otherwise ScriptControlGame's Update resets the state to
        // Victory before it checks AfterVictory, and the final UI never appears.
        scrControlGame.ganar = false;
        scrControlGame.gameState = GameState.AfterVictory;
    }

    AudioSource audioPJ;
    public AudioClip jumpSound;
    public AudioClip soundSmoke;
    public AudioClip soundDie;
    public AudioClip soundLevelWin;

    /// <summary>
    /// Each sound method swaps the shared clip, so a new sound cuts off the one playing.
    /// </summary>
    public void soundJump()
    {
        audioPJ.clip = jumpSound;
        audioPJ.Play();
    }

    public void SoundSmoke()
    {
        audioPJ.clip = soundSmoke;
        audioPJ.Play();
    }

    public void SoundDie()
    {
        // Stops the AudioSource on the control object before the death clip starts.
        scrControlGame.GetComponent<AudioSource>().Stop();
        audioPJ.clip = soundDie;
        audioPJ.Play();
    }

    public void SoundLevelWin()
    {
        scrControlGame.GetComponent<AudioSource>().Stop();
        audioPJ.clip = soundLevelWin;
        audioPJ.Play();
    }
}
