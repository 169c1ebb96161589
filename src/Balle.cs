using UnityEngine;

/// <summary>
/// Moves itself by direction * vitesse each frame and reflects off the top and bottom edges taken
/// from GameManager.basGauche/hautDroit, so GameManager.Start must have set those bounds first.
/// </summary>
public class Balle : MonoBehaviour
{
    public AudioSource audioSource;
    public AudioClip audioClip;
    private float vitesse;
    private float radius;
    private Vector2 direction;
    public Rigidbody2D rb;
    private GameObject objetRaquette;

    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        InitVitesse();

        rb = GetComponent<Rigidbody2D>();

        objetRaquette = GameObject.FindGameObjectWithTag("Raquette");

        Launch();
    }

    /// <summary>
    /// Recentres the ball at the world origin and picks a new diagonal; vitesse is kept, so the
    /// speed of the current level carries over.
    /// </summary>
    public void ResetBalle()
    {
        rb.velocity = Vector2.zero;
        transform.position = Vector2.zero;
        Launch();
    }

    // fonction permetent de recomencer la partie en reinitialisant tout les parametres
    void RestartGame()
    {
        ResetBalle();
        InitVitesse();
        GameObject.Find("GameManager").GetComponent<GameManager>().InitNiveau();
        objetRaquette.SendMessage("ResetRaquette");
        objetRaquette.SendMessage("InitVitesse");
        Launch();
    }

    // lance la balle de maniere aleatoire
    void Launch()
    {
        // Each axis is -1 or +1, so the ball always leaves on one of four diagonals; the vector is
        // not normalised, so the actual speed is about vitesse * 1.41.
        float x = Random.Range(0, 2) == 0 ? -1 : 1;
        float y = Random.Range(0, 2) == 0 ? -1 : 1;
        direction = new Vector2(x, y);
        // Half the x scale serves as the radius, which assumes a sprite one unit wide.
        radius = transform.localScale.x / 2;
    }

    // Update is called once per frame
    void Update()
    {
        // quitte le jeu si escape est appuyé
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Quitter();
        }
        // bouge la balle en fonction de sa direction et sa vitesse
        transform.Translate(direction * vitesse * Time.deltaTime);

        // fonctions permettant de changer la direction de la balle si c'est le cas
        if (transform.position.y < GameManager.basGauche.y + radius && direction.y < 0)
        {
            direction.y = -direction.y;
        }

        if (transform.position.y > GameManager.hautDroit.y - radius && direction.y > 0)
        {
            direction.y = -direction.y;
        }

        // Requiring direction.x < 0 stops the same exit from scoring again, because ResetBalle
        // recentres the ball in the same call.
        if (transform.position.x < GameManager.basGauche.x + radius && direction.x < 0)
        {
            GameObject.Find("GameManager").GetComponent<GameManager>().ButJoueurDroite();
        }

        if (transform.position.x > GameManager.hautDroit.x - radius && direction.x > 0)
        {
            GameObject.Find("GameManager").GetComponent<GameManager>().ButJoueurGauche();
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        audioSource.Play();
        // change la direction de la balle en fonction du cote sur lequel elle rebondit
        if (other.tag == "Raquette")
        {
            bool raquetteADroite = other.GetComponent<Raquette>().estADroite;
            // Only flips when the ball moves toward that paddle, so a trigger firing twice within
            // one contact cannot send it back behind the paddle.
            if (raquetteADroite && direction.x > 0)
            {
                direction.x = -direction.x;
            }

            if (!raquetteADroite && direction.x < 0)
            {
                direction.x = -direction.x;
            }
        }
    }

    // initialise la vitesse de la balle
    public void InitVitesse()
    {
        vitesse = 15f;
    }

    // permet de cacher la balle
    public void CacherBalle()
    {
        // Layer 2 is Unity's built-in Ignore Raycast layer.
        this.gameObject.layer = 2;
    }

    public void SetVitesse(float pVitesse)
    {
        vitesse = pVitesse;
    }
    public float GetVitesse()
    {
        return vitesse;
    }

    // quitte le jeu
    public void Quitter()
    {
        Application.Quit();
    }

}
