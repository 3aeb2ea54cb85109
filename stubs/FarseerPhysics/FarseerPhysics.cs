// Small stand-in, written for this game, for the Farseer Physics 2D library that the files name
// under FarseerPhysics.* and that no package registry serves here. It has only what Level, Floor,
// Player, CollisionHelper, LineBatch and Block use. Bodies are axis-aligned rectangles that never
// rotate, so AngularDamping and FixedRotation are kept as set with nothing to act on. World.Step
// says how a step runs.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using FarseerPhysics.Collision;
using FarseerPhysics.Common;
using FarseerPhysics.Dynamics;
using FarseerPhysics.Dynamics.Contacts;

namespace FarseerPhysics
{
    /// <summary>
    /// 100 display pixels make one simulation unit.
    /// </summary>
    public static class ConvertUnits
    {
        private const float DisplayUnitsPerSimUnit = 100f;

        public static float ToDisplayUnits(float simUnits) { return simUnits * DisplayUnitsPerSimUnit; }
        public static Vector2 ToDisplayUnits(Vector2 simUnits) { return simUnits * DisplayUnitsPerSimUnit; }
        public static Vector2 ToDisplayUnits(float x, float y) { return new Vector2(x, y) * DisplayUnitsPerSimUnit; }

        public static float ToSimUnits(float displayUnits) { return displayUnits / DisplayUnitsPerSimUnit; }
        public static Vector2 ToSimUnits(Vector2 displayUnits) { return displayUnits / DisplayUnitsPerSimUnit; }
        public static Vector2 ToSimUnits(float x, float y) { return new Vector2(x, y) / DisplayUnitsPerSimUnit; }
    }
}

namespace FarseerPhysics.Collision
{
    public struct Manifold
    {
        /// <summary>
        /// Unit axis of least penetration, pointing from the dynamic body to the other one.
        /// </summary>
        public Vector2 LocalNormal;
    }
}

namespace FarseerPhysics.Collision.Shapes
{
    public enum ShapeType { Edge, Loop }

    public abstract class Shape
    {
        public ShapeType ShapeType;
    }

    public class EdgeShape : Shape
    {
        public Vector2 Vertex1;
        public Vector2 Vertex2;

        public EdgeShape(Vector2 start, Vector2 end)
        {
            ShapeType = ShapeType.Edge;
            Vertex1 = start;
            Vertex2 = end;
        }
    }

    public class LoopShape : Shape
    {
        public Vertices Vertices;

        public LoopShape(Vertices vertices)
        {
            ShapeType = ShapeType.Loop;
            Vertices = vertices;
        }
    }
}

namespace FarseerPhysics.Common
{
    public class Vertices : List<Vector2>
    {
        /// <summary>
        /// The vertex after index, the last one wrapping to the first.
        /// </summary>
        public Vector2 NextVertex(int index)
        {
            return this[(index + 1) % Count];
        }
    }
}

namespace FarseerPhysics.Dynamics
{
    public enum BodyType { Static, Kinematic, Dynamic }

    public enum Category { Cat1 = 1, Cat2 = 2 }

    public delegate bool OnCollisionEventHandler(Fixture fixtureA, Fixture fixtureB, Contact contact);

    public delegate void OnSeparationEventHandler(Fixture fixtureA, Fixture fixtureB);

    public class Fixture
    {
        public Category CollisionCategories = Category.Cat1;

        internal Fixture() { }
    }

    /// <summary>
    /// A rectangle with one fixture; Position is its centre. Static bodies never move, kinematic
    /// ones move only by their velocity, dynamic ones also by gravity, forces and contacts.
    /// </summary>
    public class Body
    {
        public BodyType BodyType = BodyType.Static;
        public Vector2 Position;
        public Vector2 LinearVelocity;
        public bool IgnoreGravity;
        public float Friction = 0.2f;
        public float Restitution;
        public float AngularDamping;
        public bool FixedRotation;

        /// <summary>
        /// Called with this body's fixture first when a contact starts touching; any false
        /// return turns the contact off for that step.
        /// </summary>
        public event OnCollisionEventHandler OnCollision;
        public event OnSeparationEventHandler OnSeparation;

        internal Fixture fixture = new Fixture();
        internal Vector2 size;
        internal float mass;
        internal Vector2 force;

        internal Body() { }

        public Category CollisionCategories
        {
            get { return fixture.CollisionCategories; }
            set { fixture.CollisionCategories = value; }
        }

        /// <summary>
        /// Acts once, in the next Step.
        /// </summary>
        public void ApplyForce(Vector2 force)
        {
            this.force += force;
        }

        public void ResetDynamics()
        {
            LinearVelocity = Vector2.Zero;
            force = Vector2.Zero;
        }

        internal bool Collide(Body other, Contact contact)
        {
            bool enabled = true;
            if (OnCollision != null)
            {
                foreach (OnCollisionEventHandler handler in OnCollision.GetInvocationList())
                {
                    enabled = handler(fixture, other.fixture, contact) && enabled;
                }
            }
            return enabled;
        }

        internal void Separate(Body other)
        {
            if (OnSeparation != null) OnSeparation(fixture, other.fixture);
        }
    }

    public class World
    {
        /// <summary>
        /// Bodies this close count as touching, so one resting on another stays in contact.
        /// </summary>
        private const float Skin = 0.02f;

        private Vector2 gravity;
        internal List<Body> BodyList = new List<Body>();
        // Only enabled contacts are kept; one turned off is asked again at the next step.
        private List<Contact> contacts = new List<Contact>();

        public World(Vector2 gravity)
        {
            this.gravity = gravity;
        }

        /// <summary>
        /// Ends the body's touching contacts with OnSeparation on both sides.
        /// </summary>
        public void RemoveBody(Body body)
        {
            BodyList.Remove(body);
            for (int i = contacts.Count - 1; i >= 0; i--)
            {
                Contact c = contacts[i];
                if (c.BodyA == body || c.BodyB == body)
                {
                    contacts.RemoveAt(i);
                    c.BodyA.Separate(c.BodyB);
                    c.BodyB.Separate(c.BodyA);
                }
            }
        }

        /// <summary>
        /// Dynamic bodies gain gravity (unless ignored) and force / mass over dt, and forces are
        /// cleared; then dynamic and kinematic bodies move by velocity × dt. Last every pair with a
        /// dynamic body in it is collided.
        /// </summary>
        public void Step(float dt)
        {
            foreach (Body b in BodyList)
            {
                if (b.BodyType == BodyType.Dynamic)
                {
                    if (!b.IgnoreGravity) b.LinearVelocity += gravity * dt;
                    b.LinearVelocity += b.force / b.mass * dt;
                }
                b.force = Vector2.Zero;
                if (b.BodyType != BodyType.Static) b.Position += b.LinearVelocity * dt;
            }

            for (int i = 0; i < BodyList.Count; i++)
            {
                for (int j = i + 1; j < BodyList.Count; j++)
                {
                    if (BodyList[i].BodyType == BodyType.Dynamic) Collide(BodyList[i], BodyList[j]);
                    else if (BodyList[j].BodyType == BodyType.Dynamic) Collide(BodyList[j], BodyList[i]);
                }
            }
        }

        /// <summary>
        /// a is dynamic. A new touch asks a's handlers, then b's; if all agree the contact is kept,
        /// and while kept it pushes a out along the normal, takes away a's velocity into b (what
        /// Restitution gives back bounces) and lets friction, √(friction a × friction b) times
        /// that velocity, slow a's sliding along b. A kept contact that stops touching separates.
        /// </summary>
        private void Collide(Body a, Body b)
        {
            Contact contact = contacts.Find(c => c.BodyA == a && c.BodyB == b);

            Vector2 d = b.Position - a.Position;
            float overlapX = (a.size.X + b.size.X) / 2 - Math.Abs(d.X);
            float overlapY = (a.size.Y + b.size.Y) / 2 - Math.Abs(d.Y);

            if (overlapX <= -Skin || overlapY <= -Skin)
            {
                if (contact != null)
                {
                    contacts.Remove(contact);
                    a.Separate(b);
                    b.Separate(a);
                }
                return;
            }

            Vector2 normal;
            if (overlapX < overlapY) normal = new Vector2(d.X < 0 ? -1 : 1, 0);
            else normal = new Vector2(0, d.Y < 0 ? -1 : 1);

            if (contact == null)
            {
                contact = new Contact(a, b);
                contact.Manifold.LocalNormal = normal;
                bool enabledA = a.Collide(b, contact);
                bool enabledB = b.Collide(a, contact);
                if (!enabledA || !enabledB) return;
                contacts.Add(contact);
            }
            contact.Manifold.LocalNormal = normal;

            float depth = Math.Min(overlapX, overlapY);
            if (depth > 0) a.Position -= normal * depth;

            Vector2 relative = a.LinearVelocity - b.LinearVelocity;
            float into = Vector2.Dot(relative, normal);
            if (into > 0)
            {
                Vector2 tangent = new Vector2(-normal.Y, normal.X);
                float slide = Vector2.Dot(relative, tangent);
                float friction = Math.Min(Math.Abs(slide), (float)Math.Sqrt(a.Friction * b.Friction) * into);
                a.LinearVelocity -= normal * into * (1 + Math.Max(a.Restitution, b.Restitution))
                                    + tangent * Math.Sign(slide) * friction;
            }
        }
    }
}

namespace FarseerPhysics.Dynamics.Contacts
{
    public class Contact
    {
        public Manifold Manifold;
        internal Body BodyA;
        internal Body BodyB;

        internal Contact(Body a, Body b)
        {
            BodyA = a;
            BodyB = b;
        }
    }
}

namespace FarseerPhysics.Factories
{
    public static class BodyFactory
    {
        /// <summary>
        /// A static body with one rectangle fixture, centred on the origin; its mass is density ×
        /// area.
        /// </summary>
        public static Body CreateRectangle(World world, float width, float height, float density)
        {
            Body body = new Body();
            body.size = new Vector2(width, height);
            body.mass = density * width * height;
            world.BodyList.Add(body);
            return body;
        }
    }
}
