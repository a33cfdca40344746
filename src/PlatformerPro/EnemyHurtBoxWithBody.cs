/*
 * Turns a hit on an enemy into damage plus a break-apart display. Start finds the Enemy on this
 * object or a parent if none is set. Damage first moves the particle effect and dead body to where
 * the living body stands, then passes the damage on. After that it plays sound and particles,
 * switches on each assigned body piece, switches off the stone object and shows the dead body.
 * Each reference except the enemy is optional and skipped when unassigned.
 */
using UnityEngine;

namespace PlatformerPro
{
	/// <summary>
	/// EnemyHurtBoxWithBody passes damage to its Enemy and shows the body pieces and effects when hit.
	/// </summary>
	public class EnemyHurtBoxWithBody : MonoBehaviour, IHurtable
	{

		protected Enemy enemy;

		public virtual Enemy Enemy { get { return enemy; } }

		/// <summary>
		/// Delegates to the enemy found in Start, so it needs Start to have run and found one.
		/// </summary>
		public virtual bool IsInvulnerable { get { return enemy.IsInvulnerable; } }
                public ParticleSystem particle;
                public AudioSource audiosource;
                public GameObject head;
                public GameObject torso;
                public GameObject armLeft;
                public GameObject armRight;
                public GameObject legLeft;
                public GameObject legRight;
                public GameObject stoneToDeactivate;
                public GameObject deadBody;
                public GameObject livingBody;
		void Start()
		{
			// The search runs only when no enemy is set yet; GetComponentInParent also checks this
			// object itself.
			if (enemy == null)
				enemy = gameObject.GetComponentInParent<Enemy>();
			if (enemy == null)
				Debug.LogError("Unable to find Enemy for EnemyHurtBox");
		}

		/// <summary>
		/// Will send the damage to the parent Enemy
		/// </summary>
		/// <param name="info">Damage info.</param>
		public virtual void Damage(DamageInfo info)
		{
                        // Positions are copied before anything is shown, so the effect and corpse
                        // appear where the enemy stood at the moment of the hit.
                        if(livingBody)
                            {
                               if(particle)
                                  particle.transform.position = livingBody.transform.position;
                               if(deadBody)
                                  deadBody.transform.position = livingBody.transform.position;
                            } 
			enemy.Damage(info);
                        if(particle)
                            particle.Play();
                        if(audiosource)
                            audiosource.Play();
                        // Pieces are only ever switched on here. A second hit replays the sound
                        // and particles while the pieces stay shown.
                        if(head)
                            head.SetActive (true);
                        if(torso)
                            torso.SetActive (true);
                        if(legLeft)
                            legLeft.SetActive (true);
                        if(legRight)
                            legRight.SetActive (true);
                        if(armLeft)
                            armLeft.SetActive (true);
                        if(armRight)
                            armRight.SetActive (true);
                        if(stoneToDeactivate)
                            stoneToDeactivate.SetActive (false);
                        // The dead body is shown only when a living body is assigned too, since
                        // only then was it moved into place.
                        if(deadBody && livingBody)
                            deadBody.SetActive (true);
		}

		public virtual IMob Mob { get { return enemy; } }
	}

}
