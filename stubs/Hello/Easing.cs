// Stand-in for the studio framework's Hello.Easing: easing curves from progress 0..1 to eased
// progress. Not the framework's code.
using System;

namespace Hello
{
    public static class Easing
    {
        public static float EaseInQuad(float t)
        {
            return t * t;
        }

        public static float EaseOutQuad(float t)
        {
            return -t * (t - 2f);
        }

        public static float EaseInExpo(float t)
        {
            return t <= 0f ? 0f : (float)Math.Pow(2.0, 10.0 * (t - 1.0));
        }
    }
}
