using UnityEngine;

public class PuzzlePiece : MonoBehaviour
{
    public AudioSource placedSound;

    // Use this for initialization
    void Start()
    {

    }


    /// <summary>
    /// A piece within 0.1 of this point in x and y snaps to it.
    /// </summary>
    internal Vector2 finalPosition;
    /// <summary>
    /// Once set, it is never cleared here. Scatter, ShowEdges and the completion check all rely on
    /// it.
    /// </summary>
    internal bool isPlaced;
    internal bool isEdgePiece;

    // method to check when mouse button is up
    internal void OnMouseUp()
    { 
        // check the distance between this transforms position and its correct position
        float dist = Vector2.Distance(transform.position, finalPosition);

        // check if distance is less then 0.1f
        if (dist < .1f)
        {
            // set position and lock in the place
            transform.position = new Vector3(finalPosition.x, finalPosition.y, .5f);

            // disable its box collider
            GetComponent<BoxCollider>().enabled = false;

            // tell this piece is placed in correct position
            isPlaced = true;

            // tell game manager to check if puzzle is complete
            GameManager.instance.CheckForComplete();

            // Plays after CheckForComplete has already scheduled the done screen, if all pieces
            // are placed.
            iTween.PunchScale(gameObject, new Vector3(0.1f, 0.1f, 0.1f), 0.5f);


            placedSound.Play();
        }

    }

}
