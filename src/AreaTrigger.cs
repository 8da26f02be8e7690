using UnityEngine;

//Trigger trap area
public class AreaTrigger : MonoBehaviour
{
    //reference to other script which command where and how to trigger by
    public Collider2D triggerCollider;

    //Relate to what type of trap are these, and what should they do when triggered
    public delegate void actionDelegate(BaseUnit unit);

    // Use this for initialization
    void Start()
    {
        //first time
        if (triggerCollider == null)
        {
            triggerCollider = GetComponent<Collider2D>();

            if (triggerCollider == null)
                Debug.LogError("none collider2D added to an AreaTrigger");

            sleep();
        }
    }

    public void sleep()
    {
        triggerCollider.enabled = false;
    }

    public void action()
    {
        triggerCollider.enabled = true;
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Brick")
        {
            var unit = collision.gameObject.GetComponent<BaseUnit>();
        }
    }
}
