/*
 * Classifies a physics contact as right, left, top or bottom by comparing the two components of
 * the contact manifold's local normal.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using System.Xml.Serialization;

using FarseerPhysics.Dynamics.Contacts;
using FarseerPhysics.Factories;


namespace JadeRunner
{
    public static class CollisionHelper
    {
        public static CollisionDirection Direction(this Contact c)
        {
            CollisionDirection d = CollisionDirection.Bottom;

            Vector2 n = c.Manifold.LocalNormal;

            // The larger component decides the side; a tie goes to the vertical branch, so a zero
            // normal yields Bottom.
            if (Math.Abs(n.X) > Math.Abs(n.Y))
            {
                if (n.X > 0f) d = CollisionDirection.Right;
                else d = CollisionDirection.Left;
            }
            else
            {
                if (n.Y >= 0f)
                    d = CollisionDirection.Bottom;
                else
                    d = CollisionDirection.Top;
            }

            return d;
        }
    }
}
