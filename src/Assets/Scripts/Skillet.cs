using UnityEngine;

public class Skillet : DestroyOffscreen
{
    // Update is called once per frame
    public override void Update()
    {
        if (!rend.isVisible)
        {
            gameObject.SetActive(false);
            rb.velocity = Vector2.zero;
            rb.angularVelocity = 0;
        }
    }
}
