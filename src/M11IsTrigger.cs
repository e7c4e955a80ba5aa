/*
 * Records 2D trigger contact. Any collider entering sets isBlock, and a Tree or Stone tag sets its
 * own flag and clears the other. Any exit clears all three flags, whichever collider leaves.
 */
using UnityEngine;

public class M11IsTrigger : MonoBehaviour
{
    public bool isBlock;
    public bool isTree;
    public bool isStone;
    private void OnTriggerEnter2D(Collider2D collision)
    {
            isBlock = true;
        if(collision.tag=="Tree")
        {
            isTree = true;
            isStone = false;
        }
        else if(collision.tag == "Stone")
        {
            isStone = true;
            isTree = false;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        isBlock = false;
        isStone = false;
        isTree = false;
    }
}
