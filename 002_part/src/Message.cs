/*
 * A dialog component with caption, content and button Text fields and two optional callbacks.
 * ClickOk and ClickCancel each run their callback if one is set, then destroy the dialog's
 * GameObject; Unity removes it after the current frame's updates.
 */
using UnityEngine;
using System;
using UnityEngine.UI;


public class Message : MonoBehaviour
{

    [SerializeField]
    public Text Capiton;

    [SerializeField]
    public Text Content;

    [SerializeField]
    public Text OkButton;

    [SerializeField]
    public Text CancelButton;

    public Action ActionOk { get; set; }

    public Action ActionCancel { get; set; }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ClickOk()
    {
        if (ActionOk != null)
        {
            ActionOk();
        }
        Destroy(gameObject);
    }

    public void ClickCancel()
    {
        if (ActionCancel != null)
        {
            ActionCancel();
        }
        Destroy(gameObject);
    }
}
