/*
 * Attaches an editable multi-line text note to a GameObject in the Inspector.
 */
using UnityEngine;

public class Comment : MonoBehaviour
{
    [TextArea(10, 1000)]
    public string comment;
}
