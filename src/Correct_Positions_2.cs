/*
 * Serializable record pairing a piece with its accepted positions and match state.
 */
using UnityEngine;

[System.Serializable]
public class Correct_Positions_2
{
    public string pieceName;
    public GameObject piece;
    public Vector3[] correctPosition;
    public bool piece_position;
}
