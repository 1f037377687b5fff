// Stand-in for the Unity engine (namespace UnityEngine): physics, sound and particles. Nothing is
// simulated: the host sets what physics would report, and sends the collision and trigger messages.
using System;

namespace UnityEngine
{
	/// <summary>Keeps what it is given; nothing moves it.</summary>
	public class Rigidbody : Component
	{
		public Vector3 centerOfMass;
		public Vector3 velocity;
		public float drag;
		public Vector3 force;

		public void AddForce(Vector3 force) { this.force = force; }

		public void Sleep() { velocity = Vector3.zero; }
	}

	public class Collider : Component { }

	/// <summary>Reports the rpm and sideways slip that the host sets, and keeps the torques and angle that the scripts set.</summary>
	public class WheelCollider : Collider
	{
		public float rpm;
		public float sidewaysSlip;
		public float steerAngle;
		public float motorTorque;
		public float brakeTorque;
		public Vector3 center;
		public float radius;
		public float suspensionDistance;

		/// <summary>Where the wheel touches the ground below it; false where it hangs free.</summary>
		public bool GetGroundHit(out WheelHit hit)
		{
			RaycastHit ground;
			bool grounded = Physics.Raycast(transform.TransformPoint(center), -transform.up, out ground, suspensionDistance + radius);
			hit = new WheelHit { point = ground.point, sidewaysSlip = grounded ? sidewaysSlip : 0 };
			return grounded;
		}
	}

	public struct WheelHit
	{
		public Vector3 point;
		public float sidewaysSlip;
	}

	public struct RaycastHit
	{
		public Vector3 point;
	}

	public static class Physics
	{
		/// <summary>Hits only the active terrain, as a flat plane at its height.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			Terrain terrain = Terrain.activeTerrain;
			if (!terrain || direction.y >= 0)
				return false;
			float along = (terrain.transform.position.y - origin.y) / direction.y;
			if (along < 0 || along * direction.magnitude > maxDistance)
				return false;
			hitInfo.point = origin + direction * along;
			return true;
		}
	}

	public class Terrain : Component
	{
		public float basemapDistance;

		/// <summary>The first terrain on an active object of the scene.</summary>
		public static Terrain activeTerrain
		{
			get { return (Terrain)Engine.objects.Find(o => o.activeInHierarchy && o.GetComponent<Terrain>() != null)?.GetComponent<Terrain>(); }
		}
	}

	public class Collision
	{
		public ContactPoint[] contacts;
	}

	public struct ContactPoint
	{
		public Collider thisCollider;
		public Collider otherCollider;
	}

	public class AudioClip : Object { }

	/// <summary>Prints what a person would hear.</summary>
	public class AudioSource : Behaviour
	{
		public float pitch = 1;
		public bool isPlaying;

		public void PlayOneShot(AudioClip clip) { Console.WriteLine("[sound] " + (clip ? clip.name : "nothing")); }

		public void Stop()
		{
			if (isPlaying)
				Console.WriteLine("[sound] " + name + " falls silent");
			isPlaying = false;
		}
	}

	public class ParticleEmitter : Component
	{
		public float maxEmission;
	}
}
