/*
 * Drives a sprite creature that wanders between random points, homes in on objects tagged
 * "PYRAMIDE" while its pyramid count is positive, eats them to grow, and can be sent into a timed
 * spinning charge at enemies. Each frame, Update shows the attack button according to the eaten
 * count, then either runs Attack or animates the sprite and picks a movement mode. Other objects
 * must call AddPyramideOnScene for pyramid-seeking to start, and eating one lowers that count
 * again. ButtonCrocoAttack sets the attack length from the eaten count, and Attack restores speed,
 * eaten count and trigger mode when time runs out.
 */
using UnityEngine;
using UnityEngine.UI;

public class IA_Croco : MonoBehaviour
{
    //Public
    public Transform    Player;
    /// <summary>
    /// Animate indexes entries 0 to 3, so at least four sprites are needed.
    /// </summary>
    public Sprite[]     TabSprite;
    public float        fSpeed;
    public GameObject   ButtonCroco;

    /// <summary>
    /// VectorMove holds the raw offset to the current target, and VectorMoveUnit holds that offset
    /// divided by its length, so each step covers fSpeed units per second whatever the distance.
    /// </summary>
    private Vector2     VectorMove;
    private Vector2     VectorForRange;
    private Vector2     VectorPosFuture;
    private Vector2     VectorMoveUnit;

    private float       fRange;

    /// <summary>
    /// Pyramids announced through AddPyramideOnScene minus those eaten; any positive value sends
    /// Update to MoveToPyramide.
    /// </summary>
    private int         iPyramideOnScene;
    /// <summary>
    /// Shows the attack button when above zero and sets the attack length.
    /// </summary>
    public  int         iPyramideEaten;
    GameObject          Pyramide;
    GameObject[]        Pyramides;

    GameObject          Ennemy;
    GameObject[]        Ennemies;

    //Private
    bool                bAttack;
    
    float               fTimerAnim;
    
    private float       TimeAttack;

    /// <summary>
    /// Screen edges in world units, read once from the main camera and used to pick wander targets.
    /// </summary>
    private float xLeft;
    private float xRight;
    private float yTop;
    private float yBot;

    /// <summary>
    /// Size Attack shrinks back toward, undoing the growth from eating.
    /// </summary>
    Vector3             ScaleInitial;

    // Start is called before the first frame update
    void Start()
    {
        iPyramideOnScene = 0;
        iPyramideEaten = 0;

        // Integer overload, so the first target has whole coordinates from -20 to 19.
        VectorPosFuture = new Vector2(Random.Range(-20, 20), Random.Range(-20, 20));

        // The bottom-left screen corner gives both xLeft and yBot.
        xLeft = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0)).x;
        xRight = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x;
        yTop = Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height, 0)).y;
        yBot = Camera.main.ScreenToWorldPoint(new Vector3(0, 0, 0)).y;

        ScaleInitial = new Vector3(0.3f, 0.3f, 0.3f);
    }

    // Update is called once per frame
    void Update()
    {
        if(iPyramideEaten > 0)
        {
            ButtonCroco.SetActive(true);
        }
        else
        {
            ButtonCroco.SetActive(false);
        }

        // While attacking, the normal animation and movement are skipped.
        if(bAttack)
        {
            Attack();
        }
        else
        {
            Animate();

            if (iPyramideOnScene <= 0) 
            {
                Move();
            }
            else
            {
                MoveToPyramide();
            }
        }

        
    }

    void Animate()
    {
        // Frame 0 is set up to about 0.05 s and held until 0.15 s, then frames 1, 2 and 3 show for
        // about 0.1 s each; a timer of 0.3 shows frame 2.
        if(fTimerAnim <= 0.05f)
        {
            GetComponent<SpriteRenderer>().sprite = TabSprite[0];
            fTimerAnim += Time.deltaTime;
        }

        else if(fTimerAnim < 0.15f)
        {
            fTimerAnim += Time.deltaTime;
        }

        else if (fTimerAnim > 0.15f && fTimerAnim < 0.25f)
        {
            GetComponent<SpriteRenderer>().sprite = TabSprite[1];
            fTimerAnim += Time.deltaTime;
        }

        else if (fTimerAnim > 0.25f && fTimerAnim < 0.35f)
        {
            GetComponent<SpriteRenderer>().sprite = TabSprite[2];
            fTimerAnim += Time.deltaTime;
        }

        else if (fTimerAnim > 0.35f && fTimerAnim < 0.45f)
        {
            GetComponent<SpriteRenderer>().sprite = TabSprite[3];
            fTimerAnim += Time.deltaTime;
        }

        else
        {
            fTimerAnim = 0;
        }
    }

    void Move()
    {
        // The length computed here is both the divisor for the unit vector and the test for
        // reaching the target.
        VectorMove = new Vector2(VectorPosFuture.x - transform.position.x, VectorPosFuture.y - transform.position.y);
        fRange = Mathf.Sqrt(VectorMove.x * VectorMove.x + VectorMove.y * VectorMove.y);
        VectorMoveUnit.x = VectorMove.x / fRange;
        VectorMoveUnit.y = VectorMove.y / fRange;

        // Move also runs from MoveToEnnemy during an attack, and skipping the facing change there
        // keeps the spin from Attack.
        if(!bAttack)
        {
            transform.up = VectorMove;
        }
              
        transform.position = transform.position + new Vector3(VectorMoveUnit.x * fSpeed * Time.deltaTime, VectorMoveUnit.y * fSpeed * Time.deltaTime, 0);

        // Within 5 units a new target is drawn, up to 5 units past the right, top and bottom
        // edges.
        if(fRange < 5)
        {
            VectorPosFuture = new Vector2(Random.Range(xLeft, xRight + 5), Random.Range(yBot - 5, yTop + 5));
        }
    }

    void MoveToPyramide()
    {
        // Only the first object found with the tag is chased; if none is found, the creature
        // wanders even though the count is positive.
        if(GameObject.FindGameObjectWithTag("PYRAMIDE"))
        {
            Pyramide = GameObject.FindGameObjectWithTag("PYRAMIDE");
            VectorMove = new Vector2(Pyramide.transform.position.x - transform.position.x, Pyramide.transform.position.y - transform.position.y);
            fRange = Mathf.Sqrt(VectorMove.x * VectorMove.x + VectorMove.y * VectorMove.y);
            VectorMoveUnit.x = VectorMove.x / fRange;
            VectorMoveUnit.y = VectorMove.y / fRange;

            transform.up = VectorMove;

            transform.position = transform.position + new Vector3(VectorMoveUnit.x * fSpeed * Time.deltaTime, VectorMoveUnit.y * fSpeed * Time.deltaTime, 0);
        }
        else
        {
            Move();
        }
        
    }

    /// <summary>
    /// Picks the first enemy within 7 units of Player, not of the creature, and steps toward it
    /// without turning; if none is close, Ennemy keeps its last value.
    /// </summary>
    void MoveToEnnemy()
    {
        if (GameObject.FindGameObjectWithTag("ENEMY"))
        {
            Ennemies = GameObject.FindGameObjectsWithTag("ENEMY");

            for(int i = 0; i < Ennemies.Length; i++)
            {
                VectorForRange = new Vector2(Ennemies[i].transform.position.x - Player.position.x, Ennemies[i].transform.position.y - Player.position.y);
                fRange = Mathf.Sqrt(VectorForRange.x * VectorForRange.x + VectorForRange.y * VectorForRange.y);

                if(fRange <= 7)
                {
                    Ennemy = Ennemies[i];
                    break;
                }
            }

            if(Ennemy != null)
            {
                VectorMove = new Vector2(Ennemy.transform.position.x - transform.position.x, Ennemy.transform.position.y - transform.position.y);
                fRange = Mathf.Sqrt(VectorMove.x * VectorMove.x + VectorMove.y * VectorMove.y);
                VectorMoveUnit.x = VectorMove.x / fRange;
                VectorMoveUnit.y = VectorMove.y / fRange;

                transform.position = transform.position + new Vector3(VectorMoveUnit.x * fSpeed * Time.deltaTime, VectorMoveUnit.y * fSpeed * Time.deltaTime, 0);
            }
          
        }
        else
        {
            Move();
        }

    }
    void OnCollisionEnter2D(Collision2D coll)
    {
        // Collisions reach here only while the collider is solid, which Attack arranges.
        if (coll.gameObject.tag == "ENEMY")
        {
            coll.gameObject.GetComponent<EntityAnimation>().bDeath = true;
            VectorPosFuture = new Vector2(Random.Range(xLeft, xRight + 5), Random.Range(yBot - 5, yTop + 5));
        }
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.tag == "PYRAMIDE")
        {
            iPyramideEaten++;
            iPyramideOnScene--;
            // Each pyramid adds 0.05 to the x and y scale.
            transform.localScale += new Vector3(0.05f, 0.05f, 0.00f);
            Destroy(coll.gameObject);
        }
        else if(coll.tag != "PYRAMIDERANGE")
        {
            VectorPosFuture = new Vector2(Random.Range(xLeft, xRight + 5), Random.Range(yBot - 5, yTop + 5));
        }
    }

    void Attack()
    {
        // A solid collider makes enemy contacts arrive in OnCollisionEnter2D.
        gameObject.GetComponent<Collider2D>().isTrigger = false;
        TimeAttack -= Time.deltaTime;

        if (TimeAttack <= 0)
        {
            bAttack = false;
            // Speed resets to 1, not to the value fSpeed had before the attack.
            fSpeed = 1;
            iPyramideEaten = 0;
            gameObject.GetComponent<Collider2D>().isTrigger = true;
        }
        else
        {
            fSpeed = 30;
            MoveToEnnemy();
            // Spins about the z axis at 1000 degrees per second.
            transform.Rotate(Vector3.back * (Time.deltaTime * 1000));
            // The fraction grows as time runs out: with 0.1 s left and a 0.02 s frame, 20% of the
            // remaining size gap closes.
            transform.localScale = Vector3.Lerp(transform.localScale, ScaleInitial, Time.deltaTime / TimeAttack);
        }
    }

    public void AddPyramideOnScene()
    {
        iPyramideOnScene++;
    }

    public void ButtonCrocoAttack()
    {
        // Half a second per pyramid: 4 eaten gives 2 s, while 0 ends the attack on the next frame.
        TimeAttack = iPyramideEaten / 2f;
        bAttack = true;
    }

    public void SetPyramide(GameObject _PyramideCloser)
    {
        // MoveToPyramide overwrites this with its own tag search.
        Pyramide = _PyramideCloser;
    }
}
