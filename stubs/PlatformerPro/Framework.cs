// Stand-in for the platformer framework (PlatformerPro): a small working replacement of the
// character, movement, time, item, health and damage parts that the scripts call.
using System.Collections.Generic;
using UnityEngine;

namespace PlatformerPro
{
    public enum AnimationState { IDLE, WALK, RUN, SLIDE }

    public enum DamageType { PHYSICAL, AUTO_KILL }

    /// <summary>Digital input read from the held "left" and "right" keys.</summary>
    public class CharacterInput
    {
        public int HorizontalAxisDigital
        {
            get { return (UnityEngine.Input.GetKey("right") ? 1 : 0) - (UnityEngine.Input.GetKey("left") ? 1 : 0); }
        }
    }

    /// <summary>Moves by its Movement each frame and keeps the last direction it faced.</summary>
    public class Character : MonoBehaviour
    {
        public float Friction = -1;
        public int LastFacedDirection;
        public CharacterInput Input = new CharacterInput();
        public Movement movement;
        Vector2 velocity;

        public Vector2 Velocity { get { return velocity; } }

        public void AddVelocity(float x, float y) { velocity.x += x; velocity.y += y; }
        public void SetVelocityX(float x) { velocity.x = x; }

        public void Translate(float x, float y)
        {
            Vector3 p = transform.position;
            transform.position = new Vector3(p.x + x, p.y + y, p.z);
        }

        void Start()
        {
            if (movement == null) movement = GetComponent<Movement>();
            movement.Init(this);
        }

        void Update()
        {
            movement.DoMove();
            if (movement.FacingDirection != 0) LastFacedDirection = movement.FacingDirection;
        }
    }

    public class MovementInfo
    {
        public string Name, Description;
        public MovementInfo(string name, string description) { Name = name; Description = description; }
    }

    public class MovementVariable
    {
        public float FloatValue;
        public MovementVariable(float value) { FloatValue = value; }
    }

    public abstract class Movement : MonoBehaviour
    {
        protected Character character;

        protected void AssignReferences(Character character) { this.character = character; }
        public abstract void DoMove();
        public abstract Movement Init(Character character);
        public abstract Movement Init(Character character, MovementVariable[] movementData);
        public abstract AnimationState AnimationState { get; }
        public abstract int FacingDirection { get; }
    }

    public abstract class GroundMovement : Movement { }

    /// <summary>The framework's pause; FrameTime is 0 while paused.</summary>
    public class TimeManager
    {
        public static TimeManager Instance = new TimeManager();
        public bool Paused;
        public static float FrameTime { get { return Instance.Paused ? 0f : Time.deltaTime; } }
    }

    public class ItemManager : MonoBehaviour
    {
        public Dictionary<string, int> counts = new Dictionary<string, int>(), maxima = new Dictionary<string, int>();

        public int ItemCount(string type) { return counts.TryGetValue(type, out int n) ? n : 0; }
        public int ItemMax(string type) { return maxima.TryGetValue(type, out int n) ? n : 0; }
        public void SetItemCount(string type, int n) { counts[type] = n; }
        public void ConsumeItem(string type, int n) { counts[type] = System.Math.Max(0, ItemCount(type) - n); }
    }

    public class DamageInfo
    {
        public int Amount;
        public DamageType DamageType;
        public Vector2 Direction;

        public DamageInfo(int amount, DamageType type, Vector2 direction)
        {
            Amount = amount;
            DamageType = type;
            Direction = direction;
        }

        /// <summary>The health left after this hit, all of it lost for AUTO_KILL; printed for the run.</summary>
        internal int HealthAfter(int health, string who)
        {
            health = DamageType == DamageType.AUTO_KILL ? 0 : System.Math.Max(0, health - Amount);
            Debug.Log("[health] " + who + " hit for " + Amount + ", health " + health);
            return health;
        }
    }

    public interface IMob { }

    public interface IHurtable
    {
        void Damage(DamageInfo info);
        bool IsInvulnerable { get; }
        IMob Mob { get; }
    }

    public class CharacterHealth : MonoBehaviour
    {
        public int health = 3;

        public void Damage(DamageInfo info)
        {
            health = info.HealthAfter(health, name);
        }
    }

    /// <summary>Passes damage to the character's health.</summary>
    public class CharacterHurtBox : MonoBehaviour
    {
        public void Damage(DamageInfo info) { GetComponentInParent<CharacterHealth>().Damage(info); }
    }

    public class Enemy : MonoBehaviour, IMob
    {
        public int health = 1;
        public bool invulnerable;

        public bool IsInvulnerable { get { return invulnerable; } }

        public void Damage(DamageInfo info)
        {
            if (IsInvulnerable) return;
            health = info.HealthAfter(health, name);
        }
    }
}
