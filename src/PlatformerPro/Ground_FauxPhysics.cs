/*
 * A Platformer PRO ground movement, driven by digital left and right input, that imitates
 * momentum. Each frame DoMove first applies drag or stops the character, then accelerates in the
 * held direction, clamps speed to maxSpeed and moves the character by its horizontal velocity.
 * DoMove records whether it accelerated, and AnimationState reads that flag to choose IDLE, SLIDE,
 * RUN or WALK, so the property only reflects the current frame after DoMove has run. The four
 * tuning values come from the inspector or from the movement data passed to Init.
 */
using UnityEngine;

namespace PlatformerPro
{
	public class Ground_FauxPhysics:GroundMovement
	{
        private const string Name = "Digital/Faux Physics";
        private const string Description = "A digital input movement that gives the impression of physics without truely modeling physics. Drag is applied to the character only after exceeding the running threshold. Movement is haulted once the drag reduces speed below the running threshold. Change Facing  only happen once the character is under the running threshold. This movement uses the SLIDE, WALK, RUN, and IDLE animations";
		public static MovementInfo Info
		{
			get
			{
                return new MovementInfo(Name, Description);
			}
		}

        // User Editable Properties
        public float acceleration;
        public float runningThreshold;
        public float maxSpeed;
        public float friction;

		private const int MOVE_RIGHT = 1;
		private const int MOVE_LEFT = -1;
		private const int MOVE_IDLE = 0;

        private bool isAccelerating = false;

        /// <summary>
        /// Init with data expects at least this many entries, read at the four index constants
        /// below.
        /// </summary>
        const int MovementVariableCount = 4;

        public const int AccelerationIndex = 0;
        public const int RunningThresholdIndex = 1;
        public const int MaxSpeedIndex = 2;
        public const int FrictionIndex = 3;

        public const float DefaultAcceleration = 20.0f;
        public const float DefaultRunningThreshold = 10.0f;
        public const float DefaultMaxSpeed = 20.0f;
        public const float DefaultFriction = 1.0f;




		public override void DoMove()
		{
			// don't accelerate this frame unless explicitly instructed to do so
			isAccelerating = false;

			// friction calculation is as follows:
			float fric = character.Friction;
			// A character friction of -1 means no override, so this movement's own friction value
			// applies.
			if (fric == -1){ fric = friction ;}

			// if the character moves right, subtract friction if the char moves faster than the walking threashold (-friction if moving backward)
			if (character.Velocity.x > 0)
			{
                if (character.Velocity.x > runningThreshold)
                {
                    // Above the running threshold, drag is proportional to speed. At velocity 20,
                    // friction 1 and a frame time of 0.02 seconds, 0.4 is removed this frame. The
                    // same expression serves negative velocity, since it always opposes the
                    // motion.
                    character.AddVelocity(-character.Velocity.x * fric * TimeManager.FrameTime, 0);
                }
                else if (character.Input.HorizontalAxisDigital == MOVE_IDLE || character.Input.HorizontalAxisDigital != character.LastFacedDirection)
                {
                    // At or below the threshold, the character stops dead when input is released
                    // or points away from the last faced direction.
                    character.SetVelocityX(0);
                }
			}                                       
			else if (character.Velocity.x < 0)
			{
                if (character.Velocity.x < -runningThreshold)
                {
                    character.AddVelocity(-character.Velocity.x * fric * TimeManager.FrameTime, 0);
                }
                else if (character.Input.HorizontalAxisDigital == MOVE_IDLE || character.Input.HorizontalAxisDigital != character.LastFacedDirection)
                {
                    character.SetVelocityX(0);
                }
			}

            if (character.Input.HorizontalAxisDigital == MOVE_RIGHT)
            {
                // Acceleration applies only when the character last faced this way or no way.
                // Reversing above the threshold therefore slides under drag until speed falls to
                // the threshold, and then the stop branch above sets velocity to zero.
                if (character.LastFacedDirection == MOVE_RIGHT || character.LastFacedDirection == MOVE_IDLE)
                {
                    character.AddVelocity(acceleration * TimeManager.FrameTime, 0);
                    isAccelerating = true;
                }
            }
            else if (character.Input.HorizontalAxisDigital == MOVE_LEFT)
            {
                if (character.LastFacedDirection == MOVE_LEFT || character.LastFacedDirection == MOVE_IDLE)
                {
                    character.AddVelocity(-acceleration * TimeManager.FrameTime, 0);
                    isAccelerating = true;
                }
            }

			// clamp speed
			if (character.Velocity.x > maxSpeed)
			{
                // Clamped after acceleration, so the added amount never pushes speed past
                // maxSpeed: with maxSpeed 20, a velocity of 20.4 becomes 20.
                character.SetVelocityX(maxSpeed);
			}
			else if (character.Velocity.x < -maxSpeed)
			{
                character.SetVelocityX(-maxSpeed);
			}

			// Moves the character by translation using only the x velocity; y is left unchanged
			// here.
			character.Translate(character.Velocity.x * TimeManager.FrameTime, 0);
		}

        public override Movement Init(Character character)
        {
            AssignReferences(character);
            
            return this;
        }

        public override Movement Init(Character character, MovementVariable[] movementData)
        {
            AssignReferences(character);

            // With null or too few entries, the fields keep their current values and an error is
            // logged. The references are assigned either way.
            if (movementData != null && movementData.Length >= MovementVariableCount)
            {
                acceleration = movementData[AccelerationIndex].FloatValue;
                maxSpeed = movementData[MaxSpeedIndex].FloatValue;
                friction = movementData[FrictionIndex].FloatValue;					    
                runningThreshold = movementData[RunningThresholdIndex].FloatValue;
			}
			else
			{
                Debug.LogError("Invalid movement data.");
			}

            return this;
        }

		public override AnimationState AnimationState
		{
			get
			{
				// IDLE needs both no input and zero speed. Any other frame without acceleration
				// reads as SLIDE, including the drag after input is released.
				if ((character.Input.HorizontalAxisDigital == MOVE_IDLE) && (character.Velocity.x == 0))
				{
					return AnimationState.IDLE;
				}
				if (!isAccelerating)
				{
					return AnimationState.SLIDE;
				}
                // While accelerating, speeds strictly beyond the threshold in either direction are
                // RUN, and anything at or below it is WALK: with threshold 10, velocity -12 gives
                // RUN.
                if (character.Velocity.x > runningThreshold || character.Velocity.x < -runningThreshold)
				{
					return AnimationState.RUN;
				}

				return AnimationState.WALK;
			}
		}

		/// <summary>
		/// Facing follows the input unless the character is still moving the other way, in which
		/// case it keeps the direction of travel. With no input it returns the input value, 0.
		/// </summary>
		public override int FacingDirection
		{
			get
			{
                if (character.Input.HorizontalAxisDigital == MOVE_RIGHT)
				{
                    if (character.Velocity.x < 0)
					{
						return MOVE_LEFT;
					}
					return MOVE_RIGHT;
				}
                else if (character.Input.HorizontalAxisDigital == MOVE_LEFT)
				{
                    if (character.Velocity.x> 0)
					{
						return MOVE_RIGHT;
					}
					return MOVE_LEFT;
				}

                return character.Input.HorizontalAxisDigital;
			}
		}
	}
}
