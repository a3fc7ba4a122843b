/*
 * Changes localScale linearly along direct over time. The speed per second comes from one chosen
 * scale component: x if direct.x is nonzero, otherwise y or z. Step adds speed times deltaTime
 * times direct until elapsed reaches time.
 */
using UnityEngine;

namespace UtilsAction
{
    public class ScaleTo : BaseAction
    {
        
        Transform target;
        float speed;
        Vector3 direct;
        float time;
        float elapsed;
        
        public ScaleTo(Transform transform, float scale, Vector3 direct, float time) :base()
        {
            this.target = transform;
            this.direct = direct;
            this.time = time;
            this.elapsed = 0;

            if (direct.x != 0)
            {
                // For example, scaling x from 1 to 3 over 2 s gives a speed of 1, so direct
                // (1,0,0) adds 1 per second.
                this.speed = (scale - target.localScale.x) / time;
                // A negative direct.x flips the speed back, so the x scale lands on scale either way.
                speed *= direct.x < 0 ? -1 : 1;
            }
            else
            {
                // Only a positive direct.y selects y; every other case measures from z.
                if (direct.y > 0)
                this.speed = (scale - target.localScale.y) / time;
                else this.speed =(scale - target.localScale.z)/time;
            }
        }
    
        public override bool IsDone()
        {
            // Uses >= here, where the other actions end on elapsed > time.
            return elapsed >= time;
        }

        public override void Step()
        {
            if (elapsed < time)
            {
                elapsed += Time.deltaTime;
                target.localScale += speed * Time.deltaTime * direct;
            }
        }
    
    }
}
