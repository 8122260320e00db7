/*
 * Shuffles the puzzle pieces onto distinct table slots, swaps any two pieces the player raises,
 * and ends the round when the pieces match a target layout. Four parallel lists each describe one
 * accepted layout. Every FixedUpdate, the swap advances first, then all four lists refresh their
 * match flags, then each list whose checkPositions flag is on is tested as a whole. Clicked fills
 * piecesClicked and clickedPiecesPosition in step, so index 0 of one pairs with index 0 of the
 * other; this class clears both when a swap completes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameController : MonoBehaviour
{
    /// <summary>
    /// Each list is an alternative solution. More than one can be enabled, and any enabled list
    /// that fully matches ends the round.
    /// </summary>
    [Header("Correct Positions")]
    public List<Correct_Positions_0> correctPositions_0 = new List<Correct_Positions_0>();
    public List<Correct_Positions_1> correctPositions_1 = new List<Correct_Positions_1>();
    public List<Correct_Positions_2> correctPositions_2 = new List<Correct_Positions_2>();
    public List<Correct_Positions_3> correctPositions_3 = new List<Correct_Positions_3>();

    public static GameController instance;

    public GameObject[] pieces;
    public GameObject[] tablePositions;

    public List<GameObject> piecesClicked = new List<GameObject>();            //Pieces selected
    /// <summary>
    /// Holds each raised piece's lowered position, in the same order as piecesClicked; the swap
    /// sends each piece to the other's entry.
    /// </summary>
    public List<Vector3> clickedPiecesPosition = new List<Vector3>();           //Pieces Position Down for step two
    

    [Space(20)]
    public int piecesSelected;

    /// <summary>
    /// Table slot indices already used while shuffling in Start.
    /// </summary>
    private List<int> previousPosition = new List<int>();

    [Header("Enable Check Correct Positions")]
    public bool checkPositions_0;
    public bool checkPositions_1;
    public bool checkPositions_2;
    public bool checkPositions_3;

    private Vector3 positionPiece_1;
    private Vector3 positionPiece_2;
    void Awake()
    {
        instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        piecesSelected = 0;
        previousPosition.Clear();
        // This needs at least as many table positions as pieces; with fewer, no unused index
        // remains and the retry loop never ends. For example, with 3 pieces and 5 slots the picks
        // might be 4, then 1, then 1 again (rejected), then 2.
        for (int i = 0; i < pieces.Length; i++)                 //Loop escollendo números aleatórios e posicionando as peças
        {
            int randomPosition = Random.Range(0, tablePositions.Length);
            while (previousPosition.Contains(randomPosition)) randomPosition = Random.Range(0, tablePositions.Length);
            previousPosition.Add(randomPosition);
            pieces[i].transform.position = tablePositions[randomPosition].transform.position;
        }
        // Start refreshes only the first layout's flags; FixedUpdate refreshes all four from the
        // next physics step on.
        ComparePosition_0();
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        SetPiecesPosition();                      //Sets pieces Position to simulate a trade of places
        ComparePosition_0();
        ComparePosition_1();
        ComparePosition_2();
        ComparePosition_3();

        //These ifs checks which positons will be used, more than one can be selected
        if (checkPositions_0) CheckPosition_0();
        if (checkPositions_1) CheckPosition_1();
        if (checkPositions_2) CheckPosition_2();
        if (checkPositions_3) CheckPosition_3();
    }
    public void SetPiecesPosition()
    {
        // Piece 0 heads to piece 1's lowered spot and piece 1 to piece 0's, each moving 15 units
        // per second of fixed time, so the swap spans several physics steps.
        if (piecesClicked.Count >= 2)
        {
            piecesClicked[0].transform.position = Vector3.MoveTowards(piecesClicked[0].transform.position, clickedPiecesPosition[1], Time.deltaTime * 15f);
            piecesClicked[1].transform.position = Vector3.MoveTowards(piecesClicked[1].transform.position, clickedPiecesPosition[0], Time.deltaTime * 15f);

            piecesSelected = 0;

            // This coroutine starts on every step of the swap, so both pieces keep re-sampling
            // their raised and lowered targets from wherever they are 0.1 seconds later.
            StartCoroutine(WaitTime_ChangePosition());

            // Both lists are cleared only after both pieces have arrived; until then, this block
            // runs again on the next step.
            if (piecesClicked[0].transform.position == clickedPiecesPosition[1] && piecesClicked[1].transform.position == clickedPiecesPosition[0])
            {
                piecesClicked.Clear();
                clickedPiecesPosition.Clear();
            }

        }
    }
    IEnumerator WaitTime_ChangePosition()
    {
        // These calls run as soon as the coroutine starts, while both list entries still exist;
        // nothing runs after the wait.
        piecesClicked[0].GetComponent<Clicked>().UpdatePosition();
        piecesClicked[1].GetComponent<Clicked>().UpdatePosition();

        yield return new WaitForSeconds(0.1f);
    }
    public void ComparePosition_0()
    {
        // A flag ends true only if the piece matches one of its listed positions. With positions A
        // and B and the piece at B, A sets the flag false, then B sets it true and breaks. An
        // empty position array leaves the flag unchanged.
        foreach (GameObject piece in pieces)                                       //loop para comparar a posição da peça
        {
            for (int i = 0; i < correctPositions_0.Count; i++)
            {
                if (piece == correctPositions_0[i].piece)
                {
                    for (int j = 0; j < correctPositions_0[i].correctPosition.Length; j++)
                    {
                        if (piece.transform.position == correctPositions_0[i].correctPosition[j])
                        {
                            correctPositions_0[i].piece_position = true;
                            break;
                        } else correctPositions_0[i].piece_position = false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Same per-piece matching as ComparePosition_0, applied to the second layout list.
    /// </summary>
    public void ComparePosition_1()
    {
        foreach (GameObject piece in pieces)                                       //loop para comparar a posição da peça
        {
            for (int i = 0; i < correctPositions_1.Count; i++)
            {
                if (piece == correctPositions_1[i].piece)
                {
                    for (int j = 0; j < correctPositions_1[i].correctPosition.Length; j++)
                    {
                        if (piece.transform.position == correctPositions_1[i].correctPosition[j])
                        {
                            correctPositions_1[i].piece_position = true;
                            break;
                        }
                        else correctPositions_1[i].piece_position = false;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Same per-piece matching, applied to the third layout list.
    /// </summary>
    public void ComparePosition_2()
    {
        foreach (GameObject piece in pieces)                                       //loop para comparar a posição da peça
        {
            for (int i = 0; i < correctPositions_2.Count; i++)
            {
                if (piece == correctPositions_2[i].piece)
                {
                    for (int j = 0; j < correctPositions_2[i].correctPosition.Length; j++)
                    {
                        if (piece.transform.position == correctPositions_2[i].correctPosition[j])
                        {
                            correctPositions_2[i].piece_position = true;
                            break;
                        }
                        else correctPositions_2[i].piece_position = false;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Same per-piece matching, applied to the fourth layout list.
    /// </summary>
    public void ComparePosition_3()
    {
        foreach (GameObject piece in pieces)                                       //loop para comparar a posição da peça
        {
            for (int i = 0; i < correctPositions_3.Count; i++)
            {
                if (piece == correctPositions_3[i].piece)
                {
                    for (int j = 0; j < correctPositions_3[i].correctPosition.Length; j++)
                    {
                        if (piece.transform.position == correctPositions_3[i].correctPosition[j])
                        {
                            correctPositions_3[i].piece_position = true;
                            break;
                        }
                        else correctPositions_3[i].piece_position = false;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Counts matched entries and ends the round when all match. An empty list counts 0 of 0, so it
    /// ends the round whenever its flag is on. While the layout stays matched, EndRound is called
    /// on every physics step.
    /// </summary>
    public void CheckPosition_0()
    {
        int counterPositions = 0;
        for (int i = 0; i < correctPositions_0.Count; i++)
        {
            if (correctPositions_0[i].piece_position)
            {
                counterPositions++;
            }
        }
        if (counterPositions == correctPositions_0.Count)
        {
            GameManager.instance.EndRound();
        }
        counterPositions = 0;
    }

    /// <summary>
    /// Same all-entries test as CheckPosition_0, for the second layout.
    /// </summary>
    public void CheckPosition_1()
    {
        int counterPositions = 0;
        for (int i = 0; i < correctPositions_1.Count; i++)
        {
            if (correctPositions_1[i].piece_position)
            {
                counterPositions++;
            }
        }
        if (counterPositions == correctPositions_1.Count)
        {
            GameManager.instance.EndRound();
        }
        counterPositions = 0;
    }
    /// <summary>
    /// Same all-entries test, for the third layout.
    /// </summary>
    public void CheckPosition_2()
    {
        int counterPositions = 0;
        for (int i = 0; i < correctPositions_2.Count; i++)
        {
            if (correctPositions_2[i].piece_position)
            {
                counterPositions++;
            }
        }
        if (counterPositions == correctPositions_2.Count)
        {
            GameManager.instance.EndRound();
        }
        counterPositions = 0;
    }
    /// <summary>
    /// Same all-entries test, for the fourth layout.
    /// </summary>
    public void CheckPosition_3()
    {
        int counterPositions = 0;
        for (int i = 0; i < correctPositions_3.Count; i++)
        {
            if (correctPositions_3[i].piece_position)
            {
                counterPositions++;
            }
        }
        if (counterPositions == correctPositions_3.Count)
        {
            GameManager.instance.EndRound();
        }
        counterPositions = 0;
    }
}
