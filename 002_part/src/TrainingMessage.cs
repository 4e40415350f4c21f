/*
 * Extends MessageWND with two image slots assigned in the Inspector.
 */
using UnityEngine;
using UnityEngine.UI;
public class TrainingMessage : MessageWND
{
    [SerializeField]
    public Image Image1;
    [SerializeField]
    public Image Image2;
}
