/*
 * Hands out one award when a spin lands. While this object's trigger touches a segment collider
 * and Jqueryrotate.instance.CanGetAward is true, it maps the collider's object name to an award
 * number and clears that flag. It then stores the number in award_orderNum, sets isJquery and
 * opens the chest panel. One award is given each time the flag is raised.
 */
using UnityEngine;
using System.Collections.Generic;

public class Indicator : MonoBehaviour
{

    public GUICamera guiCamrea;
    private Collider m_collider;
    public bool isJquery;
    /// <summary>
    /// Holds 99 until the first award, then the last award number given.
    /// </summary>
    public int award_orderNum = 99;
    private static Dictionary<string, int> bb;
    public bool isWatchVideo;

    // Use this for initialization
    void Start()
    {
        m_collider = GetComponent<BoxCollider>();
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnTriggerStay(Collider other)
    {
        // OnTriggerStay runs on every physics step while contact lasts, so clearing CanGetAward in
        // each case stops the award from repeating.
        if (Jqueryrotate.instance.CanGetAward)
        {
            Debug.Log("Indicator脚本中CanGetAward : " + Jqueryrotate.instance.CanGetAward);
            switch (other.gameObject.name)
            {
                // Segments 5, 6, 8 and 9, and any name not listed, give 9; segments 4 and 10 both
                // give 5.
                case "collider1":
                    GetAward(2);
                    Jqueryrotate.instance.CanGetAward = false;
                    break;
                case "collider2":
                    GetAward(3);
                    Jqueryrotate.instance.CanGetAward = false;
                    break;
                case "collider3":
                    GetAward(4);
                    Jqueryrotate.instance.CanGetAward = false;
                    break;
                case "collider4":
                    GetAward(5);
                    Jqueryrotate.instance.CanGetAward = false;
                    break;
                case "collider5":
                    GetAward(9);
                    Jqueryrotate.instance.CanGetAward = false;
                    break;
                case "collider6":
                    GetAward(9);
                    Jqueryrotate.instance.CanGetAward = false;
                    break;
                case "collider7":
                    GetAward(10);
                    Jqueryrotate.instance.CanGetAward = false;
                    break;
                case "collider8":
                    GetAward(9);
                    Jqueryrotate.instance.CanGetAward = false;
                    break;
                case "collider9":
                    GetAward(9);
                    Jqueryrotate.instance.CanGetAward = false;
                    break;
                case "collider10":
                    GetAward(5);
                    Jqueryrotate.instance.CanGetAward = false;
                    break;
                default:
                    GetAward(9);
                    Jqueryrotate.instance.CanGetAward = false;
                    break;
            }
        }
    }

    void GetAward(int num)
    {
        // Records the result before the chest panel is shown.
        isJquery = true;
        award_orderNum = num;
        guiCamrea.panel_Chest.SetActive(true);
    }
}
