/*
 * Serializable entry holding one piece, its accepted positions, and its current match.
 */
using UnityEngine;

[System.Serializable]
public class Correct_Positions_0
{
    public string pieceName;
    public GameObject piece;
    public Vector3[] correctPosition;
    public bool piece_position;

}
