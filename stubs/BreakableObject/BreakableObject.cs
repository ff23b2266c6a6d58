// Stand-in for the breakable prop kit: damage adds up and breaks it once it reaches its health.
using UnityEngine;

public class BreakableObject : MonoBehaviour
{
    public float health = 100;
    public bool broken;
    float damage;

    public void ApplyDamage (float amount)
    {
        damage += amount;
        if (damage >= health) broken = true;
    }
}
