/*
 * A Border that works as a momentary button. The two mouse handlers set ButtonPressed to true or
 * false and then raise Pressed or Released, passing the mouse event args along. Content, the two
 * brushes and the two images are plain dependency properties with no logic here; they only store
 * what the markup binds to, so appearance can follow ButtonPressed. Pressed and Released are
 * ordinary events, raised only when they have subscribers.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Norvivex.Creator.Nodes.Endpoints.Views
{
    /// <summary>
    /// Interaction logic for PressAndHoldButton.xaml
    /// </summary>
    public partial class PressAndHoldButton
        : Border
    {
        #region Dependency properties

        /// <summary>
        /// No metadata is given, so the default is false until the first press.
        /// </summary>
        public static readonly DependencyProperty ButtonPressedProperty =
            DependencyProperty.Register("ButtonPressed", typeof(bool), typeof(PressAndHoldButton));

        /// <summary>
        /// Border has no Content property of its own, only Child, so one is registered here.
        /// </summary>
        public static readonly DependencyProperty ContentProperty =
            DependencyProperty.Register("Content", typeof(object), typeof(PressAndHoldButton));

        /// <summary>
        /// Both background brushes default to Transparent; the two images default to null.
        /// </summary>
        public static readonly DependencyProperty PressedBackgroundProperty =
            DependencyProperty.Register("PressedBackground", typeof(Brush), typeof(PressAndHoldButton), new PropertyMetadata(Brushes.Transparent));

        public static readonly DependencyProperty PressedImageProperty =
            DependencyProperty.Register("PressedImage", typeof(ImageSource), typeof(PressAndHoldButton));

        public static readonly DependencyProperty ReleasedBackgroundProperty =
            DependencyProperty.Register("ReleasedBackground", typeof(Brush), typeof(PressAndHoldButton), new PropertyMetadata(Brushes.Transparent));

        public static readonly DependencyProperty ReleasedImageProperty =
            DependencyProperty.Register("ReleasedImage", typeof(ImageSource), typeof(PressAndHoldButton));

        #endregion Dependency properties

        #region Event handlers

        private void OnButtonPressed(object sender, MouseButtonEventArgs args)
        {
            // The state is set before the event is raised, so Pressed subscribers already see
            // ButtonPressed as true.
            this.ButtonPressed = true;

            if (this.Pressed != null)
                this.Pressed(this, args);
        }

        /// <summary>
        /// Public, unlike OnButtonPressed, so other code can force a release. It clears
        /// ButtonPressed and raises Released even if no press was recorded.
        /// </summary>
        public void OnButtonReleased(object sender, MouseButtonEventArgs args)
        {
            this.ButtonPressed = false;

            if (this.Released != null)
                this.Released(this, args);
        }

        #endregion Event handlers

        #region Constructors

        public PressAndHoldButton()
        {
            this.InitializeComponent();
        }

        #endregion Constructors

        #region Properties

        public bool ButtonPressed
        {
            get { return (bool)this.GetValue(ButtonPressedProperty); }
            set { this.SetValue(ButtonPressedProperty, value); }
        }

        public object Content
        {
            get { return this.GetValue(ContentProperty); }
            set { this.SetValue(ContentProperty, value); }
        }

        /// <summary>
        /// Raised with the MouseButtonEventArgs from the press, typed as plain EventArgs.
        /// </summary>
        public event EventHandler Pressed;

        public Brush PressedBackground
        {
            // The as cast returns null instead of throwing when the stored value is not a Brush.
            get { return this.GetValue(PressedBackgroundProperty) as Brush; }
            set { this.SetValue(PressedBackgroundProperty, value); }
        }

        public ImageSource PressedImage
        {
            get { return this.GetValue(PressedImageProperty) as ImageSource; }
            set { this.SetValue(PressedImageProperty, value); }
        }

        public event EventHandler Released;

        public Brush ReleasedBackground
        {
            get { return this.GetValue(ReleasedBackgroundProperty) as Brush; }
            set { this.SetValue(ReleasedBackgroundProperty, value); }
        }

        public ImageSource ReleasedImage
        {
            get { return this.GetValue(ReleasedImageProperty) as ImageSource; }
            set { this.SetValue(ReleasedImageProperty, value); }
        }

        #endregion Properties
    }
}
