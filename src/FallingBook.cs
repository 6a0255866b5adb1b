/*
 * Controls one book in a stacking minigame. The first book is mounted at once as the base, and
 * later ones fall slowly. A falling book that lands on the stack from the left or straight above
 * joins the stack kept by MiniGame6Script. One that hits from the right or drifts past the top
 * becomes a trigger, falls through, and is destroyed by the destroyer objects.
 */
using UnityEngine;

public class FallingBook : MonoBehaviour
{
    public bool mounted = true;
    MiniGame6Script script;
    public bool firtBook = true;
    // Start is called before the first frame update
    void Start()
    {
       script = GameObject.Find("Scripts").GetComponent<MiniGame6Script>(); 
       //get book sprite code
       int code = Random.Range(1,6);
       int random = Random.Range(1,4);
       if(random == 1 && !firtBook)
       {
           code = script.rightBookCode;
       }
       Sprite spr = Resources.Load<Sprite>("Graphics/Minigames/BookTower/Book"+code);
       gameObject.GetSpriteRenderer().sprite = spr;

        //if its first book
        if(firtBook)
        {
           script.AddToMountedBook(gameObject);
           DisableRigidBody();
           gameObject.tag = "MountedBook";
           mounted = true;
           // The base book's code becomes rightBookCode, which later books may copy in Start.
           script.rightBookCode = code;
           script.ShowInstuction();
        }
        else
        {
            // Every book other than the base falls at four tenths of normal gravity.
            gameObject.GetComponent<Rigidbody2D>().gravityScale = 0.4f;
        }
    }
    public void DisableRigidBody()
    {
        GetComponent<Rigidbody2D>().freezeRotation = true;
        GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
    }
    private void OnCollisionEnter2D(Collision2D col) {
        //check hit mounted book
        if(!mounted && col.gameObject.tag == "MountedBook")
        {
            //if (at first collsion) book boucine off
            if((col.gameObject.transform.position.x - transform.position.x) < -0.01f)
            {
                // This book sits more than 0.01 to the right of the book it hit, so it stops
                // colliding and passes through the stack.
                GetComponent<BoxCollider2D>().isTrigger = true;
            }
            //if (correct place) book get flip;
            else
            {   
                script.AddToMountedBook(gameObject);
                DisableRigidBody();
                gameObject.tag = "MountedBook";
                mounted = true;
                // The collider is solid again so that later books can land on top of this one.
                GetComponent<BoxCollider2D>().isTrigger = false;
                SoundManager.PlaySFX(SoundManager.instance.bouncedBall,0.25f);

                //check berify book name
                if(gameObject.GetSpriteRenderer().sprite.name == script.firstBook.GetSpriteRenderer().sprite.name)
                {
                    // Equal sprite names mean this book used the same code as the base book.
                    EffectManager.AddStarsEffect(col.transform.position,1);
                    SoundManager.PlaySFX(SoundManager.instance.changeClothes,1);
                }
            }
        }
    }
    private void OnTriggerEnter2D(Collider2D col) {
        if(!mounted)
        {
            //despawn book too left or -above
            if(col.gameObject.name == "ObjectDestoyer" || col.gameObject.name == "TopObjectDestoyer")
            {
                Destroy(gameObject);
            }
        }
    }
    // Update is called once per frame
    void Update()
    {
        //book fall flip after pass some line
        if(transform.position.y < script.mountedBooks[script.mountedBooks.Count - 1].transform.position.y + 0.3f)
        {
            // Below 0.3 above the top book (a top at y 2 gives 2.3), any x offset from it, however
            // small, turns an unmounted book into a trigger so it misses the stack.
            if(transform.position.x != script.mountedBooks[script.mountedBooks.Count - 1].transform.position.x)
            {
                if(!GetComponent<BoxCollider2D>().isTrigger && !mounted)
                {
                    GetComponent<BoxCollider2D>().isTrigger = true;
                    
                }
            }
             
        }
    }
}
