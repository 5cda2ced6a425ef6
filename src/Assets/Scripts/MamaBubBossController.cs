/*
 * Boss that throws pooled items from a child transform, either one at a time or three in a fan.
 * The fan is used while enraged or once health drops to the stage value, which also triggers the
 * animator's grow state. Pose changes from setSkilletFakePos move that child, and pose 3 also
 * launches the throw.
 */
using UnityEngine;

public class MamaBubBossController : BossController
{
    private Transform fakeWeapon;
    private bool canSpawnAdds = false;
    private int[] healthStages = { 15 };


    public MamaBubBossController() : base()
    {

    }

    void Awake()
    {
        // Caches the first child as the throw origin before base setup runs.
        fakeWeapon = transform.GetChild(0);
        base.Awake();
    }

    //supposed to override BossController throwStuff()
    public override void throwStuff()
    {
        // Range(1,5) returns 1 to 4, so adds roll on about one throw in four, and only while
        // canSpawnAdds is set.
        if (Random.Range(1, 5) == 4 && canSpawnAdds)
        {
            determineAdds();
        }

        if (!multiThrow)
        {
            GameObject inactiveObj = getInactiveItemInPool();

            if (targetVec.y < 0)
            {
                // Range(6,10) gives 6 to 9, and targetVec keeps the change, e.g. a y of -8 becomes
                // -2 to 1.
                targetVec += new Vector3(0, Random.Range(6, 10), 0);
            }

            Vector3 v = targetVec;
            inactiveObj.transform.position = fakeWeapon.transform.position;
            Rigidbody2D otherRb = inactiveObj.GetComponent<Rigidbody2D>();

            inactiveObj.SetActive(true);
            otherRb.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
            // Thrown items start with the boss's horizontal speed and no vertical speed before the
            // aim force is added.
            otherRb.velocity = new Vector3(GetComponent<Rigidbody2D>().velocity.x, 0);            
            // Horizontal force scales with valuex and vertical force with a random 30 to 69, both
            // times mass, so light and heavy items get the same acceleration.
            otherRb.AddRelativeForce(new Vector2(v.x * valuex * otherRb.mass, v.y * Random.Range(30, 70) * otherRb.mass));
            otherRb.AddTorque(v.x * 20);
        }
        else
        {
            for (int x = 0; x < 3; x++)
            {
                GameObject inactiveObj = getInactiveItemInPool();

                if (targetVec.y < 0)
                {
                    targetVec += new Vector3(0, Random.Range(6, 10), 0);
                }
                // Subtracting x * -2 raises each throw by 2 more, so the three items aim at y, y+2
                // and y+4.
                Vector3 v = targetVec - new Vector3(0, x * -2, 0);
                inactiveObj.transform.position = fakeWeapon.transform.position;
                Rigidbody2D otherRb = inactiveObj.GetComponent<Rigidbody2D>();

                inactiveObj.SetActive(true);
                otherRb.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
                otherRb.velocity = new Vector3(GetComponent<Rigidbody2D>().velocity.x, 0);
                otherRb.AddRelativeForce(new Vector2(v.x * valuex * otherRb.mass, v.y * Random.Range(30, 70) * otherRb.mass));
                otherRb.AddTorque(v.x * 20);
            }
        }
    }

    public void setSkilletFakePos(int pos)
    {
        switch (pos)
        {
            case 0:
                //up 90
                fakeWeapon.transform.localPosition = new Vector3(1.4f, -.3f, 0);
                fakeWeapon.eulerAngles = new Vector3(0, 0, 264.595f);
                break;
            case 1:
                //diagonal left
                fakeWeapon.transform.localPosition = new Vector3(1.14f, 1.43f, 0);
                fakeWeapon.eulerAngles = new Vector3(0, 0, 321.246f);
                break;
            case 2:
                //diagon right
                fakeWeapon.transform.localPosition = new Vector3(0.54f, -.44f, 0);
                fakeWeapon.eulerAngles = new Vector3(0, 0, 229.666f);
                break;
            case 3:
                //left
                fakeWeapon.transform.localPosition = new Vector3(-1.33f, -.61f, 0);
                fakeWeapon.eulerAngles = new Vector3(0, 0, 142.342f);
                // Only this pose launches items, so applying it is what fires the throw.
                throwStuff();
                break;
            default:
                break;
        }
    }

    override protected void checkHealthAndPowerUp()
    {
        // Reduces to health == healthStages[0], so with 15 this fires only at exactly 15 health,
        // not below it.
        if (maxHealth - (maxHealth - health) == healthStages[0]) // check for stage 1
        {
            m_Anim.SetTrigger("Grow");
            multiThrow = true;
        }
    }

    override protected void setLevelBeaten()
    {
        PlayerPrefs.SetInt("LEVELS_UNLOCKED", 3);
    }

    virtual protected void determineAdds()
    {
        // Range(1,6) gives 1 to 5; only 5 spawns two adds, so two appear about one time in five.
        switch (Random.Range(1, 6))
        {
            case 1:
                spawnAdds(1, 0, 0);
                break;
            case 2:
                spawnAdds(1, 0, 0);
                break;
            case 3:
                spawnAdds(1, 0, 0);
                break;
            case 4:
                spawnAdds(1, 0, 0);
                break;
            case 5:
                spawnAdds(2, 0, 0);
                break;
            default:
                spawnAdds(1, 0, 0);
                break;
        }
    }

    //overrides BossController Enrage
    override protected void Enrage(bool val)
    {
        enraged = val;
        if (!val)
        {
            rage = 0;
            HealthBarGod.ModifyFireToEnemy(rage);
            sr.color = white;
            //signals throw stage 2 to begin or terminate
            if (maxHealth - (maxHealth - health) > healthStages[0])
                multiThrow = false;
        }
        else
        {
            sr.color = red;
            multiThrow = true;
            StartCoroutine(spamThrow());
        }
    }
}
