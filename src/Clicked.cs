/*
 * Handles clicks on one puzzle piece. A click raises it 0.1 units and registers it with
 * GameController; a second click lowers it and unregisters it; at most two pieces can be raised at
 * once. GameController swaps the two raised pieces and calls UpdatePosition, so each piece
 * re-samples its raised and lowered targets from its new spot. Clicks are blocked by disabling the
 * collider while the round is over or an ad panel is shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Clicked : MonoBehaviour
{
    public Vector3 piecePosition;
    /// <summary>
    /// Only the first piece to wake is stored here; later pieces leave it unchanged.
    /// </summary>
    public static Clicked instance;
    private Animator anim;                                                  

    private Vector3 targetClickedPositionUp;
    private Vector3 targetClickedPositionDown;

    public bool clicked;
    public bool canGoUp;
    public bool canGoDown;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
            
        }
        
    }
    // Start is called before the first frame update
    void Start()
    {                                                           
        StartCoroutine(GetClickPosition());
        canGoUp = false;       
        canGoDown = false;
    }

    // Update is called once per frame
    void Update()
    {
        VerifyEndRound();
    }
    private void OnMouseDown()
    {
        piecePosition = transform.position;

        // Unity's Vector3 equality tolerates tiny float error, but the piece must still sit at its
        // sampled spot. A piece that is neither down nor up, or is down while two are already
        // raised, keeps both flags false, and the click does nothing.
        if (piecePosition == targetClickedPositionDown && GameController.instance.piecesSelected < 2)
        {
            canGoUp = true;
            canGoDown = false;
        }
        else if (piecePosition == targetClickedPositionUp) 
        {
            canGoUp = false;
            canGoDown = true;
        }
        Click();

    }
    void Click()
    {
        if (canGoUp)
        {
            MovePieceUp();
            GameController.instance.piecesSelected++;
            GameController.instance.piecesClicked.Add(this.gameObject);                         //add pieces in the class game controller
            GameController.instance.clickedPiecesPosition.Add(targetClickedPositionDown);
            AudioManager.instance.PlaySFX(1);
            canGoUp = false;
        }
        else if (canGoDown)
        {
            GameController.instance.piecesSelected--;
            MovePieceDown();
            GameController.instance.piecesClicked.Remove(this.gameObject);                    // remove pieces in the class game controller
            GameController.instance.clickedPiecesPosition.Remove(targetClickedPositionDown);
            AudioManager.instance.PlaySFX(2);
            canGoDown = false;
        }

    }
    void MovePieceUp()
    {
        // The loop runs within this single call, so the piece reaches its target before Click
        // registers it.
        while(transform.position != targetClickedPositionUp)
        {
            transform.position = Vector3.MoveTowards(transform.position, targetClickedPositionUp, Time.deltaTime * 2);
        }
    }
    void MovePieceDown()
    {
        while(transform.position != targetClickedPositionDown)
        {
            transform.position = Vector3.MoveTowards(transform.position, targetClickedPositionDown, Time.deltaTime * 2);
        }
    }
    IEnumerator GetClickPosition()                                                //Get positions pieces, Up and Down the table 
    {
        // The 0.1 second delay means the sample is taken after GameController has moved the piece.
        yield return new WaitForSeconds(0.1f);

        targetClickedPositionUp = new Vector3(transform.position.x, transform.position.y + 0.1f, transform.position.z);
        targetClickedPositionDown = this.gameObject.transform.position;
    }
    public void UpdatePosition()
    {
        StartCoroutine(GetClickPosition());
    }
    public void VerifyEndRound()
    {
        if(GameManager.instance.roundEnded == true || Advertising.instance.ShowMask == true)
        {
            // OnMouseDown needs an enabled collider, so this stops clicks on the piece.
            gameObject.GetComponent<BoxCollider>().enabled = false;
        }
        else
        {
            gameObject.GetComponent<BoxCollider>().enabled = true;
        }
    }
}
