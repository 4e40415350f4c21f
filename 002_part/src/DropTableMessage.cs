/*
 * Holds Inspector-assigned Text references for a caption and five header/content pairs. Start and
 * Update are empty, so the object that creates this component has to fill every text itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class DropTableMessage : MonoBehaviour
{
    [SerializeField]
    public Text Capiton;

    [SerializeField]
    public Text Header1;

    [SerializeField]
    public Text Header2;

    [SerializeField]
    public Text Header3;

    [SerializeField]
    public Text Header4;

    [SerializeField]
    public Text Header5;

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
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
}
