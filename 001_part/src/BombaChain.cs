/*
 * Handles the opening swipe that frees the Bomba from its chain and starts a run. While chainOk is
 * true, a one-finger swipe sets the Bomba's velocity from the swipe vector and raycasts along it;
 * the first Chain-tagged hit unhooks the chain, sets the parent moving, and calls StartGame once.
 * StartGame counts achievements 0 and 14, resets the meter, hands control to the Bomba and
 * FollowY, and starts MoveCamera, which eases the camera size toward 7 and never finishes on its
 * own.
 */
using UnityEngine;
using System.Collections;

public class BombaChain : MonoBehaviour
{
    private GameObject bomba;
    private Rigidbody2D bombaRigidBody;

    public GameObject obsEmitter;
    public GameObject Background;
    public GameObject parallax;
    UIManager uiMan;
    private Game game;
    Camera mainCamera;

    private Vector2 startPosition;
    private Vector2 endPosition;
    private bool clicked = false;
    private Vector3 startMouse;
    private Vector3 endMouse;
    bool chainOk = true;

    // Use this for initialization
    void Start()
    {
        // Objects named UIManager and Game must exist when Start runs, and Game.bomba must already
        // be set.
        uiMan = GameObject.Find("UIManager").GetComponent<UIManager>();
        game = GameObject.Find("Game").GetComponent<Game>();
        bomba = Game.bomba;
        bombaRigidBody = bomba.GetComponent<Rigidbody2D>();
        mainCamera = Camera.main;
    }

    // Update is called once per frame
    void Update()
    {
        if (chainOk)
        {
            if (Input.touchCount == 1)
            {
                Touch firstTouch = Input.GetTouch(0);

                if (firstTouch.phase == TouchPhase.Began)
                {
                    startPosition = new Vector3(Camera.main.ScreenToWorldPoint(firstTouch.position).x, Camera.main.ScreenToWorldPoint(firstTouch.position).y, 0f);
                }
                else if (firstTouch.phase == TouchPhase.Moved)
                {
                    endPosition = new Vector3(Camera.main.ScreenToWorldPoint(firstTouch.position).x, Camera.main.ScreenToWorldPoint(firstTouch.position).y, 0f);

                    // startPosition is only set on Began, so each Moved frame casts over the whole
                    // swipe so far.
                    RaycastHit2D[] ray = Physics2D.RaycastAll(startPosition, (endPosition - startPosition).normalized, (endPosition - startPosition).magnitude);
                    // Swipes only steer the Bomba while it is not already rising at 1.5 or more.
                    if (bombaRigidBody.velocity.y < 1.5f)
                    {
                        // Horizontal swipe length is tripled. Vertical speed becomes 5 up or down when
                        // its truncated magnitude reaches 5.
                        bombaRigidBody.velocity = new Vector2(((endPosition - startPosition).normalized * (endPosition - startPosition).magnitude).x * 3f, Mathf.Abs((int)((endPosition - startPosition).normalized * (endPosition - startPosition).magnitude).y) >= 5.0f ? Mathf.Sign((endPosition - startPosition).y) * 5.0f : ((endPosition - startPosition).normalized * (endPosition - startPosition).magnitude).y);
                    }

                    foreach (RaycastHit2D r in ray)
                    {
                        if (r.collider && r.collider.CompareTag("Chain"))
                        {
                            // Horizontal speed from the swipe is dropped at the cut; vertical
                            // speed stays.
                            bombaRigidBody.velocity = new Vector2(0, bombaRigidBody.velocity.y);
                            r.collider.gameObject.transform.GetChild(0).GetComponent<HingeJoint2D>().enabled = false;
                            transform.parent.gameObject.AddComponent<MoveBigObs>();
                            transform.parent.gameObject.GetComponent<MoveBigObs>().Speed = 6.0f;
                            // Clearing chainOk ends all touch handling in Update.
                            chainOk = false;
                            StartGame();
                            // One cut starts the run, however many links the swipe crosses.
                            break;

                        }
                    }

                }
            }

        }

    }

    void StartGame()
    {
        AchivementsManager.instance.IncrementProgress(1, 0);
        AchivementsManager.instance.IncrementProgress(1, 14);

        Game.METER = 0;
        Destroy(bomba.GetComponent<MoveX>());
        bomba.GetComponent<Bomba>().enabled = true;
        Camera.main.GetComponent<FollowY>().enabled = true;
        uiMan.PlayFromMain();
        StartCoroutine("MoveCamera");
        parallax.SetActive(true);
        obsEmitter.SetActive(true);
        Background.SetActive(false);

    }
    IEnumerator MoveCamera()
    {
        while (true)
        {
            // SmoothStep eases from the current size each frame; at deltaTime 0.016, t = 0.08
            // gives a factor near 0.018, so 4 becomes about 4.05.
            AspectUtility.DefaultSize = Mathf.SmoothStep(AspectUtility.DefaultSize, 7f, 5f * Time.deltaTime);
            AspectUtility.SetCamera();
            yield return new WaitForEndOfFrame();
        }
    }


}
