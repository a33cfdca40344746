/*
 * Provides two trigger-driven damage sources, each of which builds one reusable DamageInfo in
 * Awake and refills it on every hit. Both trigger callbacks, enter and stay, route to DoHit, so
 * without oneShot the damage repeats on every physics step while something overlaps. A character
 * is hurt only when the touching collider carries a CharacterHurtBox. An enemy is hurt through the
 * pre-assigned enemyHurtBox on any contact, whatever collider touched. DA_Hazard defaults to
 * hurting enemies and measures enemy direction from enemyTarget; DAHazard defaults to hurting
 * characters and measures it from the touching collider.
 */
using UnityEngine;

namespace  PlatformerPro
{
	public class DA_Hazard : MonoBehaviour {

		[Tooltip("The amount of damage dealt by this hazard.")]
		public int damageAmount;

		[Tooltip("The type of damage dealt by this hazard.")]
		public DamageType damageType;

		[Tooltip("Should the damage be sent once, or should it be sent every frame.")]
		public bool oneShot;

        [Tooltip("Does this hazard cause damage to characters?")]
        public bool damageCharacters;

        /// <summary>
        /// Only consulted when oneShot is set. It becomes true after the first hit of either kind
        /// lands.
        /// </summary>
        protected bool hasFired;

		protected DamageInfo damageInfo;

        [Tooltip("Does this hazard cause damage to enemies?")]
         public bool damageEnemies = true;

        public Enemy enemyTarget;
        public EnemyHurtBoxWithBody enemyHurtBox;
		// Use this for initialization

		void Awake () {
			Init ();
		}

		protected virtual void Init () {
			// Built with the hazard's position at Awake. DoHit overwrites direction, type and
			// amount before every use.
			damageInfo = new DamageInfo (damageAmount, damageType, transform.position);
		}

		protected void OnTriggerEnter2D (Collider2D other) {
			DoHit (other);
		}

		protected void OnTriggerStay2D (Collider2D other) {
			DoHit (other);
		}

		protected virtual void DoHit (Collider2D other) {
			// With oneShot, the first landed hit blocks later calls, but both branches can still
			// fire within that same call.
			if (!oneShot || !hasFired) {

                if (damageCharacters)
                {
                    CharacterHurtBox characterHurtBox = other.gameObject.GetComponent<CharacterHurtBox>();
                    if (characterHurtBox != null)
                    {
                        // Direction points from the touching collider toward the hazard.
                        damageInfo.Direction = transform.position - other.transform.position;
                        damageInfo.DamageType = damageType;
                        damageInfo.Amount = damageAmount;
                        characterHurtBox.Damage(damageInfo);
                        hasFired = true;
                    }
                }

                if (damageEnemies && enemyHurtBox != null)
                {
                    // Reads enemyTarget's position, so enemyTarget must be assigned whenever
                    // enemyHurtBox is.
                    damageInfo.Direction = transform.position - enemyTarget.transform.position;
                    damageInfo.DamageType = damageType;
                    damageInfo.Amount = damageAmount;

                    enemyHurtBox.Damage(damageInfo);

                    hasFired = true;
                }
			}
		}
	}

	public class DAHazard : MonoBehaviour {

		[Tooltip("The amount of damage dealt by this hazard.")]
		public int damageAmount;

		[Tooltip("The type of damage dealt by this hazard.")]
		public DamageType damageType;

		[Tooltip("Should the damage be sent once, or should it be sent every frame.")]
		public bool oneShot;

        [Tooltip("Does this hazard cause damage to enemies?")]
        public bool damageEnemies;

        protected bool hasFired;

		protected DamageInfo damageInfo;

        [Tooltip("Does this hazard cause damage to characters?")]
        public bool damageCharacters = true;

        public Enemy enemyTarget;
        public EnemyHurtBoxWithBody enemyHurtBox;

		void Awake () {
			Init ();
		}

		protected virtual void Init () {
			damageInfo = new DamageInfo (damageAmount, damageType, transform.position);
		}

		protected void OnTriggerEnter2D (Collider2D other) {
			DoHit (other);
		}

		protected void OnTriggerStay2D (Collider2D other) {
			DoHit (other);
		}

		protected virtual void DoHit (Collider2D other) {
			if (!oneShot || !hasFired) {

                if (damageCharacters)
                {
                    CharacterHurtBox characterHurtBox = other.gameObject.GetComponent<CharacterHurtBox>();
                    if (characterHurtBox != null)
                    {
                        damageInfo.Direction = transform.position - other.transform.position;
                        damageInfo.DamageType = damageType;
                        damageInfo.Amount = damageAmount;
                        characterHurtBox.Damage(damageInfo);
                        hasFired = true;
                    }
                }

                if (damageEnemies && enemyHurtBox != null)
                {
                    // Here the direction comes from the touching collider, which may not be the
                    // enemy's own.
                    damageInfo.Direction = transform.position - other.transform.position;
                    damageInfo.DamageType = damageType;
                    damageInfo.Amount = damageAmount;

                    enemyHurtBox.Damage(damageInfo);

                    hasFired = true;
                }
			}
		}
	}
}
