/*
 * Gives Rigidbody2D the 3D ForceMode options by converting each one to the plain force that
 * Rigidbody2D.AddForce applies over one physics step.
 */
using UnityEngine;

public static class Physics2DExtensions
{

    public static void AddForce(this Rigidbody2D rigidbody2D, Vector2 force, ForceMode mode = ForceMode.Force)
    {
        switch (mode)
        {
            case ForceMode.Force:
                rigidbody2D.AddForce(force);
                break;

            case ForceMode.Impulse:
                // Spreads the impulse over one fixed step, e.g. 10 with a 0.02 s step becomes a
                // force of 500.
                rigidbody2D.AddForce(force / Time.fixedDeltaTime);
                break;

            case ForceMode.Acceleration:
                rigidbody2D.AddForce(force * rigidbody2D.mass);
                break;

            case ForceMode.VelocityChange:
                // Multiplying by mass and dividing by the step yields the force that changes
                // velocity by the given amount in one step.
                rigidbody2D.AddForce(force * rigidbody2D.mass / Time.fixedDeltaTime);
                break;
            default:
                break;
        }
    }

    public static void AddForce(this Rigidbody2D rigidbody2D, float x, float y, ForceMode mode = ForceMode.Force)
    {
        rigidbody2D.AddForce(new Vector2(x, y), mode);
    }
}
