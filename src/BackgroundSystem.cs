/*
 * Scrolls a row of background pieces while the joystick's horizontal axis is nonzero, and moves
 * any piece that drifts too far from the player to the far end of the row so the backdrop repeats
 * without end. The piece count is read once in Start. Each frame, Update first moves every piece,
 * then checks it against the player's position and facing direction.
 */
using System.Collections.Generic;
using UnityEngine;

public class BackgroundSystem : MonoBehaviour
{
    public float width;
    public int pieces;
    public List<Transform> backgrounds;
    public float moveSpeed;

    //backing field
    private int backgroundCount;

    // Start is called before the first frame update
    void Start()
    {
        // Cached once, so pieces added to the list after Start are never moved or wrapped.
        backgroundCount = backgrounds.Count;
    }

    // Update is called once per frame
    void Update()
    {
        for (int i = 0; i < backgroundCount; i++)
        {
            bool playerNotMove = UltimateJoystick.GetHorizontalAxis("PlayerController") == 0 && UltimateJoystick.
                                 GetHorizontalAxis("PlayerController") == 0;

            //If player move then background SHOULD move too
            if (!playerNotMove)
            {
                // Translate uses the piece's own right axis by default, so the sign of moveSpeed
                // decides which way the row scrolls.
                backgrounds[i].transform.Translate(Vector3.right * moveSpeed * Time.deltaTime);
            }

            //If background cross this line then transfrom to opposite it
            switch (PlayerController.instance.direction)
            {
                case PlayerController.MoveDirection.Left:
                    if (backgrounds[i].transform.position.x
                     > PlayerController.instance.transform.position.x
                     + width * 1.5f)
                    {
                        // Shifting by width * pieces keeps the spacing: with width 10 and 3
                        // pieces, a piece at x 16 next to a player at 0 moves to -14.
                        backgrounds[i].transform.position -= Vector3.right * width * pieces;
                    }

                    break;

                case PlayerController.MoveDirection.Right:
                    if (backgrounds[i].transform.position.x
                     < PlayerController.instance.transform.position.x
                     - width * 1.5f)
                    {
                        backgrounds[i].transform.position += Vector3.right * width * pieces;
                    }

                    break;
            }
        }
    }
}
