/*
 * Represents a circle by center and radius, and tests overlap with a rectangle or another circle
 * by comparing a distance against the radii.
 */
using Microsoft.Xna.Framework;

public struct Circle
{
    public Vector2 Center;
    public float Radius;

    public Circle(Vector2 position, float radius)
    {
        Center = position;
        Radius = radius;
    }

    public bool Intersects(Rectangle rectangle)
    {
        // Clamping each coordinate into the rectangle gives the rectangle point nearest the
        // center; a center inside the rectangle clamps to itself, giving distance zero.
        Vector2 closestPoint = new Vector2(MathHelper.Clamp(Center.X, rectangle.Left, rectangle.Right),
                                MathHelper.Clamp(Center.Y, rectangle.Top, rectangle.Bottom));

        
        Vector2 direction = Center - closestPoint;
        float distanceSquared = direction.LengthSquared();

        return (distanceSquared < Radius * Radius);
    }

    public bool Intersects(Circle circle)
    {
        Vector2 difference = this.Center - circle.Center;
        float distance = difference.Length();

        // Circles that only touch count as intersecting here, unlike the strict less-than in the
        // rectangle test.
        if (distance <= this.Radius + circle.Radius)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}
