/*
 * Unity UI dialog with a caption, six text rows each paired with a toggle, and an OK button label.
 * Callers assign the Action properties, and each ClickN handler passes the matching toggle's isOn
 * value to ActionN. ClickOk runs ActionOk and then destroys the dialog's game object, so pressing
 * OK always closes it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
public class TirMessage : MonoBehaviour
{
    [SerializeField]
    public Text Capiton;
    [SerializeField]
    public Text Content1;
    [SerializeField]
    public Text Content2;
    [SerializeField]
    public Text Content3;
    [SerializeField]
    public Text Content4;
    [SerializeField]
    public Text Content5;
    [SerializeField]
    public Text Content6;
    [SerializeField]
    public Toggle Toggle1;
    [SerializeField]
    public Toggle Toggle2;
    [SerializeField]
    public Toggle Toggle3;
    [SerializeField]
    public Toggle Toggle4;
    [SerializeField]
    public Toggle Toggle5;
    [SerializeField]
    public Toggle Toggle6;
    [SerializeField]
    public Text OkButton;
    public Action ActionOk { get; set; }
    public Action<bool> Action1 { get; set; }
    public Action<bool> Action2 { get; set; }
    public Action<bool> Action3 { get; set; }
    public Action<bool> Action4 { get; set; }
    public Action<bool> Action5 { get; set; }
    public Action<bool> Action6 { get; set; }
    void Start()
    {
    }

    void Update()
    {

    }

    public void Click1()
    {
        // With no handler assigned, clicking this row does nothing.
        if (Action1 != null)
        {
            Action1(Toggle1.isOn);
        }
    }

    public void Click2()
    {
        if (Action2 != null)
        {
            Action2(Toggle2.isOn);
        }
    }

    public void Click3()
    {
        if (Action3 != null)
        {
            Action3(Toggle3.isOn);
        }
    }

    public void Click4()
    {
        if (Action4 != null)
        {
            Action4(Toggle4.isOn);
        }
    }
    public void Click5()
    {
        if (Action5 != null)
        {
            Action5(Toggle5.isOn);
        }
    }

    public void Click6()
    {
        if (Action6 != null)
        {
            Action6(Toggle6.isOn);
        }
    }

    public void ClickOk()
    {
        if (ActionOk != null)
        {
            ActionOk();
        }
        // Runs even when ActionOk is unset; Unity defers the destruction to the end of the frame,
        // so the callback can still touch this object.
        Destroy(this.gameObject);
    }
}
