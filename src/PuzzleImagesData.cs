/*
 * Exposes the inspector-set category list through a static instance assigned in Awake.
 */
using UnityEngine;

public class PuzzleImagesData : MonoBehaviour
{
    public static PuzzleImagesData instance;

    public PuzzleFolder[] foldersInfo;

    void Awake()
    {
        instance = this;
    }
}
