// Stand-in for UnityEngine.Rigidbody2D and ForceMode2D (Unity engine), moved by the plain 2D physics in
// Physics2D.cs: each fixed step a simulated body moves its transform by velocity * fixedDeltaTime and turns
// by angularVelocity (degrees per second) about z. There is no gravity or drag: an Impulse adds
// impulse / mass to velocity at once, a Force adds force / mass * fixedDeltaTime at the next step (mass:
// settable extra for the host's prefabs, 1 by default). A kinematic body moves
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
		/// <summary>Extra: prefab data the host sets (the game never reads it); scales forces and impulses.</summary>
		public float mass { get; set; } = 1f;

		internal bool Dynamic { get { return simulated && !isKinematic; } }

		public void AddForce(Vector2 f, ForceMode2D mode)
		{
			if (isKinematic)
				return;
			if (mode == ForceMode2D.Impulse)
				velocity += f / mass;
			else
				force += f / mass;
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
