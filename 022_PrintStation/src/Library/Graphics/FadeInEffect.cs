using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace PrintStation.Library.Graphics
{
    /// <summary>Fades an element in from transparent over the given number of seconds.</summary>
    public class FadeInEffect
    {
        private readonly double _seconds;

        public FadeInEffect(double seconds)
        {
            _seconds = seconds;
        }

        public void Start(UIElement element)
        {
            element.BeginAnimation(UIElement.OpacityProperty, new DoubleAnimation(0, 1, TimeSpan.FromSeconds(_seconds)));
        }
    }
}
