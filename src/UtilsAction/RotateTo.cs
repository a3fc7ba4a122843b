using UnityEngine;


namespace UtilsAction
{
    /// <summary>
    /// Moves the local Euler angles toward toAngle, with percent rising by deltaTime/time.
    /// Vector3.Lerp treats the three angles as plain numbers.
    /// </summary>
    public class RotateTo : ActionSmooth
    {
        Vector3 toAngle;
        public RotateTo(Transform origin, Vector3 toAngle, float time)
            : base()
        {
            this.speed = 1.0f / time;
            this.target = origin;
            this.toAngle = toAngle;
        }



        public override void Step()
        {
            if (percent < 1)
            {
                percent += speed * Time.deltaTime;
                // Lerps from the current angles rather than the start ones, so each frame covers a
                // growing share of what remains.
                target.localEulerAngles = Vector3.Lerp(target.localEulerAngles, toAngle, percent);
            }
        }
    }
}
