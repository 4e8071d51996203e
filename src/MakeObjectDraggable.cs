/*
 * Lets an object be dragged with the mouse or a touch. On press it records the offset between
 * object and pointer and shifts the object on z. While dragging, it eases toward the pointer and
 * is clamped to the min/max box. On release it restores its starting z, calls a configured method
 * by name, and clears isTouched 0.1 seconds later.
 */
using UnityEngine;

public class MakeObjectDraggable : MonoBehaviour
{

    //use to offset the object on click
    public float clickOffset;

    //provide script name and also function name
    public MonoBehaviour scriptToCallWhenMouseUp;
    public string methodToInvokeWhenMouseUp;

    Vector3 moveOnClick = Vector3.zero;
    public float minX = -1.0f;
    public float maxX = 1.0f;
    public float minY = -1.0f;
    public float maxY = 1.0f;

    Vector3 initialPos;
    internal bool isTouched;

    //use this for initialisation
    void Start()
    {
        myTransform = transform;
        // clickOffset acts only along z and is added to the drag offset on press.
        moveOnClick = new Vector3(0, 0, clickOffset);
        initialPos = transform.position;
        prevPos = initialPos;
    }

    Vector2 prevPos;

    /*--------On First Touch--------*/
    void OnMouseDown()
    {
        GetComponent<AudioSource>().Play();
        isTouched = true;

        Vector3 screenSpace = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // offset is a Vector2, so the z part is dropped. Only the x/y gap between pointer and
        // object is kept, which stops the object jumping to the pointer.
        offset = transform.position - screenSpace + moveOnClick;


        myTransform.localPosition -= new Vector3(0, 0, 0.1f);

    }

    Vector2 offset;
    Vector3 tempPosition;
    Transform myTransform;


    /*--------On Swipe--------*/
    void OnMouseDrag()
    {
        if (!isTouched) return;

        tempPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition) + (Vector3)offset;


        newPos = new Vector3(tempPosition.x, tempPosition.y, myTransform.position.z);

        // Lerp with factor 20*deltaTime moves the object part of the way each frame, about a third
        // at 60 fps. Unity clamps the factor to 1, so at very low frame rates the object snaps
        // straight to the target.
        myTransform.position = Vector3.Lerp(myTransform.position, newPos, 20 * Time.deltaTime);

        //clamp the position
        myTransform.position = new Vector3(Mathf.Clamp(myTransform.position.x, minX, maxX),
            Mathf.Clamp(myTransform.position.y, minY, maxY), myTransform.position.z);
    }

    Vector3 newPos;


    /*-------On Release------*/
    public void OnMouseUp()
    {
        // Restores the z recorded in Start, undoing the shift applied on press.
        transform.position = new Vector3(transform.position.x, transform.position.y, initialPos.z);

        if (isTouched)
        {
            if (scriptToCallWhenMouseUp != null)
            {
                // The target method is looked up by the name given in methodToInvokeWhenMouseUp on
                // the assigned script.
                scriptToCallWhenMouseUp.Invoke(methodToInvokeWhenMouseUp, 0f);
            }

            Invoke("OnMouseIsUp", 0.1f);

        }
    }

    //method to tell that mouse is lifted
    void OnMouseIsUp()
    {
        isTouched = false;
    }
}
