/*
 * Any 2D trigger entry hides panel 3, shows panel 4, and asks Panel3 for its cat result.
 */
using UnityEngine;

public class M8CatBady : MonoBehaviour
{
    public M8Panel3 Panel3;
    public GameObject GamePanel3;
    public GameObject GamePanel4;
    public bool isTrigger;

    private void OnTriggerEnter2D(Collider2D other)
    {
        GamePanel3.SetActive(false);
        GamePanel4.SetActive(true);
        Panel3.ResultCat();
    }
}
