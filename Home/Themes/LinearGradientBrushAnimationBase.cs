/*
 * Base for WPF animations whose animated value is a LinearGradientBrush. The sealed object-typed
 * GetCurrentValue rejects null origin and destination values and casts both to
 * LinearGradientBrush, so a brush of another type fails the cast. The typed overload returns the
 * destination once the clock has stopped and otherwise hands the work to GetCurrentValueCore,
 * which each subclass implements.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Home.Themes
{
    public abstract class LinearGradientBrushAnimationBase : AnimationTimeline
    {
        public override Type TargetPropertyType
        {
            get { return typeof(LinearGradientBrush); }
        }

        /// <summary>
        /// Hides the base Clone only to return the derived type; the copy itself is made by
        /// base.Clone.
        /// </summary>
        public new LinearGradientBrushAnimationBase Clone()
        {
            return (LinearGradientBrushAnimationBase)base.Clone();
        }

        public sealed override object GetCurrentValue(object defaultOriginValue, object defaultDestinationValue, AnimationClock animationClock)
        {
            if (defaultOriginValue == null)
                throw new ArgumentNullException("defaultOriginValue");

            if (defaultDestinationValue == null)
                throw new ArgumentNullException("defaultDestinationValue");

            return GetCurrentValue((LinearGradientBrush)defaultOriginValue, (LinearGradientBrush)defaultDestinationValue, animationClock);
        }

        public LinearGradientBrush GetCurrentValue(LinearGradientBrush defaultOriginValue, LinearGradientBrush defaultDestinationValue, AnimationClock animationClock)
        {
            // ReadPreamble performs the Freezable read check and runs before the clock is used.
            this.ReadPreamble();

            if (animationClock == null)
                throw new ArgumentNullException("animationClock");

            if (animationClock.CurrentState == ClockState.Stopped)
                return defaultDestinationValue;

            return this.GetCurrentValueCore(defaultOriginValue, defaultDestinationValue, animationClock);
        }
        /// <summary>
        /// Called only with a non-null clock that is not stopped.
        /// </summary>
        protected abstract LinearGradientBrush GetCurrentValueCore(LinearGradientBrush defaultOriginValue, LinearGradientBrush defaultDestinationValue, AnimationClock animationClock);
    }
}
