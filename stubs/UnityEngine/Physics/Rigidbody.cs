// Part of the stand-in of the Unity engine: Rigidbody, a body that Physics.Simulate moves each fixed step.
namespace UnityEngine
{
    public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }

    public class Rigidbody : Component
    {
        Vector3 m_Velocity;
        public float mass = 1f;
        public float drag;
        public bool useGravity = true;
        public bool isKinematic;

        Vector3 m_Acceleration;
        Vector3 m_VelocityChange;
        bool m_Sleeping;

        public Vector3 velocity { get { return m_Velocity; } set { m_Velocity = value; m_Sleeping = false; } }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            switch (mode)
            {
                case ForceMode.Force: m_Acceleration += force / mass; break;
                case ForceMode.Acceleration: m_Acceleration += force; break;
                case ForceMode.Impulse: m_VelocityChange += force / mass; break;
                case ForceMode.VelocityChange: m_VelocityChange += force; break;
            }
            m_Sleeping = false;
        }

        /// <summary>A sleeping body stays where it is until it is woken, pushed or given a velocity.</summary>
        public void Sleep() { m_Sleeping = true; m_Velocity = Vector3.zero; m_Acceleration = Vector3.zero; m_VelocityChange = Vector3.zero; }
        public void WakeUp() { m_Sleeping = false; }

        internal void Step(float dt)
        {
            if (isKinematic || m_Sleeping) { m_Acceleration = m_VelocityChange = Vector3.zero; return; }
            Vector3 a = m_Acceleration + (useGravity ? Physics.gravity : Vector3.zero);
            m_Velocity += a * dt + m_VelocityChange;
            m_Velocity *= Mathf.Clamp01(1f - drag * dt);
            m_Acceleration = m_VelocityChange = Vector3.zero;
            transform.position += m_Velocity * dt;
        }

        /// <summary>Drops the velocity along the axis when it points against the push direction.</summary>
        internal void Stop(int axis, float push)
        {
            if (m_Velocity[axis] * push < 0f) m_Velocity[axis] = 0f;
        }
    }
}
