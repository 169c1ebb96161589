/*
 * Moves one paddle up and down, either from a keyboard axis or, when the touch flag is on, from
 * finger drags on its half of the screen. Init chooses the side, places the paddle one scale-width
 * inside the screen edge and stores the axis name, which is also written to the object's name so
 * the touch branch can tell the paddles apart. Movement toward a screen bound is cancelled once
 * the paddle's centre comes within half its height of that bound. GameManager drives the speed
 * through InitVitesse and SetVitesse.
 */
using UnityEngine;
using UnityEngine.UI;

public class Raquette : MonoBehaviour
{
    private float vitesse;
    private float hauteur;
    private string input;
    public bool estADroite;
    public Rigidbody2D rb;
    public Vector3 startPosition;
    private bool currentisAndroid;

    public Text phaseDisplayText;
    private Touch theTouch;
    private float timeTouchEnded;


    public Text directionText;
    private Vector2 touchStartPosition, touchEndPosition;
    private string direction;

    // Start is called before the first frame update
    void Start()
    {
        // Test
        currentisAndroid = false;

        InitVitesse();

        rb = GetComponent<Rigidbody2D>();

        // The vertical scale serves as the paddle height; half of it is the margin kept from the
        // top and bottom bounds.
        hauteur = transform.localScale.y;
    }

    // initialise la raquette pour savoir de quel cote elle est et quelle inputs doivent etre utiliser
    public void Init(bool raquetteEstADroite)
    {
        estADroite = raquetteEstADroite;
        Vector2 pos = Vector2.zero;
        if (raquetteEstADroite)
        {
            pos = new Vector2(GameManager.hautDroit.x, 0);
            // For example, with hautDroit.x at 8.9 and an x scale of 0.3, the right paddle sits at
            // x 8.6.
            pos -= Vector2.right * transform.localScale.x;
            input = "EntreeRaquetteDroite";
        }
        else
        {
            pos = new Vector2(GameManager.basGauche.x, 0);
            pos += Vector2.right * transform.localScale.x;
            input = "EntreeRaquetteGauche";
        }
        transform.position = pos;
        // The touch branch in Update compares this name, so it must stay equal to the axis name.
        transform.name = input;
    }

    void moveLeft()
    {
        // The translation is the first touch's screen y in pixels; only movement toward a reached
        // bound is cancelled.
        float vitesse = Input.GetTouch(0).position.y;
        if (transform.position.y < GameManager.basGauche.y + hauteur / 2 && vitesse < 0)
        {
            vitesse = 0;
        }

        if (transform.position.y > GameManager.hautDroit.y - hauteur / 2 && vitesse > 0)
        {
            vitesse = 0;
        }
        transform.Translate(vitesse * Vector2.up);
    }

    void moveRight()
    {
        float vitesse = Input.GetTouch(0).position.y;
        if (transform.position.y < GameManager.basGauche.y + hauteur / 2 && vitesse < 0)
        {
            vitesse = 0;
        }

        if (transform.position.y > GameManager.hautDroit.y - hauteur / 2 && vitesse > 0)
        {
            vitesse = 0;
        }
        transform.Translate(vitesse * Vector2.up);
    }

    void stop()
    {
        transform.Translate(new Vector2(0, 0));
    }

    public float getposition() {
        return rb.position.y;
    }
    // Update is called once per frame
    void Update()
    {
        if (!currentisAndroid)
        {
            // Axis value in [-1, 1] times frame time times speed: at speed 25, 0.02 s and a full
            // key press, the paddle moves 0.5 units.
            float deplacement = Input.GetAxis(input) * Time.deltaTime * vitesse;
            if (transform.position.y < GameManager.basGauche.y + hauteur / 2 && deplacement < 0)
            {
                deplacement = 0;
            }

            if (transform.position.y > GameManager.hautDroit.y - hauteur / 2 && deplacement > 0)
            {
                deplacement = 0;
            }
            transform.Translate(deplacement * Vector2.up);
        }
        else if(Input.touchCount > 0)
        {
            // Each paddle reacts only to moving touches on its own half: x at or left of the
            // centre for the left paddle, right of it for the right one.
            for(int i = 0 ; i < Input.touchCount ; ++i)
                {  
                    if (Input.GetTouch(i).phase == TouchPhase.Moved && Input.GetTouch(i).position.x <= Screen.width / 2 && transform.name == "EntreeRaquetteGauche") 
                    { 
                        // Past 100 units beyond a bound the paddle is frozen, between that and the
                        // bound a 50-pixel drag moves it 0.05, and inside the bounds it moves 0.5.
                        if(transform.position.y <= GameManager.basGauche.y + hauteur/ 2 -100f|| transform.position.y >= GameManager.hautDroit.y - hauteur/2 +100f)
                            transform.Translate(0 , 0, 0);
                        else if(transform.position.y <= GameManager.basGauche.y + hauteur/ 2 || transform.position.y >= GameManager.hautDroit.y - hauteur/2)
                            transform.Translate(0 , Input.GetTouch(i).deltaPosition.y / 1000f, 0);
                        else{
                            transform.Translate(0 , Input.GetTouch(i).deltaPosition.y / 100f, 0);
                        }
                        Debug.Log("EntreeRaquetteGauche Plateforme Android, Input.GetTouch(i).deltaPosition.y = "+Input.GetTouch(i).deltaPosition.y);
                    }

                    if (Input.GetTouch(i).phase == TouchPhase.Moved && Input.GetTouch(i).position.x > Screen.width / 2  && transform.name == "EntreeRaquetteDroite") 
                    { 
                        if(transform.position.y <= GameManager.basGauche.y + hauteur/ 2 -100f|| transform.position.y >= GameManager.hautDroit.y - hauteur/2 +100f)
                            transform.Translate(0 , 0, 0);
                        else if(transform.position.y <= GameManager.basGauche.y + hauteur/ 2 || transform.position.y >= GameManager.hautDroit.y - hauteur/2)
                            transform.Translate(0 , Input.GetTouch(i).deltaPosition.y / 1000f, 0);
                        else{
                            transform.Translate(0 , Input.GetTouch(i).deltaPosition.y / 100f, 0);
                        }
                        Debug.Log("EntreeRaquetteDroite Plateforme Android, Input.GetTouch(i).deltaPosition.y = "+Input.GetTouch(i).deltaPosition.y);
                    }
                    
                }
        }

    }

    // reinitialise la hauteur de la raquette
    public void ResetRaquette()
    {
        // Re-reads the height from the current scale so the clamps match it; the ball's
        // RestartGame calls this by message.
        hauteur = transform.localScale.y;
    }

    public void InitVitesse()
    {
        // Matches GameManager's starting paddle speed, which InitNiveau resets as well.
        vitesse = 25f;
    }

    public void SetVitesse(float pVitesse)
    {
        vitesse = pVitesse;
    }
    public float GetVitesse()
    {
        return vitesse;
    }
}
