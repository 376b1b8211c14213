// Stand-in for UnityEngine.Rigidbody2D and ForceMode2D (Unity engine), moved by the plain 2D physics in
// Physics2D.cs: each fixed step a simulated body moves its transform by velocity * fixedDeltaTime and turns
// by angularVelocity (degrees per second) about z. Mass is 1 and there is no gravity or drag: an Impulse
// adds to velocity at once, a Force adds force * fixedDeltaTime at the next step. A kinematic body moves
// by its velocity but forces and collisions leave it be; a body that is not simulated neither moves nor
// touches anything, and its colliders are out of the physics world.
namespace UnityEngine
{
	public enum ForceMode2D { Force = 0, Impulse = 1 }

	public sealed class Rigidbody2D : Component
	{
		internal Vector2 force;

		public Rigidbody2D() { Physics2D.Hook(); }

		public Vector2 velocity { get; set; }
		public float angularVelocity { get; set; }
		public bool isKinematic { get; set; }
		public bool simulated { get; set; } = true;

		internal bool Dynamic { get { return simulated && !isKinematic; } }

		public void AddForce(Vector2 f, ForceMode2D mode)
		{
			if (isKinematic)
				return;
			if (mode == ForceMode2D.Impulse)
				velocity += f;
			else
				force += f;
		}

		internal void Step(float dt)
		{
			if (!isKinematic)
				velocity += force * dt;
			force = Vector2.zero;
			transform.position += (Vector3)(velocity * dt);
			if (angularVelocity != 0f)
				transform.rotation = Quaternion.Euler(0f, 0f, angularVelocity * dt) * transform.rotation;
		}
	}
}
