// Runtime stand-in for WPF's WindowsBase (see Threading.cs): the dependency property system, geometry
// and input types that the designer, its control library and the WPF stand-ins use. A dependency
// object keeps the values set on it; a property it holds no value for reads as its metadata's default.
// A set value goes through the property's coercion, and the change callback is told of each change of
// the value read.
using System.Collections.Generic;

namespace System.Windows
{
    public delegate void PropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e);

    public delegate object CoerceValueCallback(DependencyObject d, object baseValue);

    public delegate void DependencyPropertyChangedEventHandler(object sender, DependencyPropertyChangedEventArgs e);

    public struct DependencyPropertyChangedEventArgs
    {
        internal DependencyPropertyChangedEventArgs(object oldValue, object newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public object OldValue { get; }
        public object NewValue { get; }
    }

    public class PropertyMetadata
    {
        internal readonly object DefaultValue;
        internal readonly bool HasDefaultValue;
        internal readonly PropertyChangedCallback Changed;
        internal readonly CoerceValueCallback Coerce;

        public PropertyMetadata(object defaultValue)
            : this(defaultValue, null, null)
        {
        }

        public PropertyMetadata(PropertyChangedCallback propertyChangedCallback)
        {
            Changed = propertyChangedCallback;
        }

        public PropertyMetadata(object defaultValue, PropertyChangedCallback propertyChangedCallback)
            : this(defaultValue, propertyChangedCallback, null)
        {
        }

        public PropertyMetadata(object defaultValue, PropertyChangedCallback propertyChangedCallback, CoerceValueCallback coerceValueCallback)
        {
            DefaultValue = defaultValue;
            HasDefaultValue = true;
            Changed = propertyChangedCallback;
            Coerce = coerceValueCallback;
        }
    }

    public sealed class DependencyProperty
    {
        internal readonly PropertyMetadata Metadata;
        internal readonly object DefaultValue;

        private DependencyProperty(Type propertyType, PropertyMetadata metadata)
        {
            Metadata = metadata ?? new PropertyMetadata(null);
            // Without a default in the metadata, a property reads as its type's default.
            DefaultValue = Metadata.HasDefaultValue ? Metadata.DefaultValue
                : propertyType.IsValueType ? Activator.CreateInstance(propertyType) : null;
        }

        public static DependencyProperty Register(string name, Type propertyType, Type ownerType)
        {
            return new DependencyProperty(propertyType, null);
        }

        public static DependencyProperty Register(string name, Type propertyType, Type ownerType, PropertyMetadata typeMetadata)
        {
            return new DependencyProperty(propertyType, typeMetadata);
        }

        public static DependencyProperty RegisterAttached(string name, Type propertyType, Type ownerType)
        {
            return new DependencyProperty(propertyType, null);
        }
    }

    public class DependencyObject : System.Windows.Threading.DispatcherObject
    {
        // The value set on each property, and the value it reads as after coercion.
        private readonly Dictionary<DependencyProperty, object> setValues = new Dictionary<DependencyProperty, object>();
        private readonly Dictionary<DependencyProperty, object> values = new Dictionary<DependencyProperty, object>();

        public object GetValue(DependencyProperty dp)
        {
            object value;
            return values.TryGetValue(dp, out value) ? value : dp.DefaultValue;
        }

        public void SetValue(DependencyProperty dp, object value)
        {
            setValues[dp] = value;
            CoerceValue(dp);
        }

        /// <summary>Coerces the property's set value (or its default) again, as after a change of what the coercion depends on.</summary>
        public void CoerceValue(DependencyProperty dp)
        {
            object value;
            if (!setValues.TryGetValue(dp, out value))
            {
                value = dp.DefaultValue;
            }
            if (dp.Metadata.Coerce != null)
            {
                value = dp.Metadata.Coerce(this, value);
            }
            object oldValue = GetValue(dp);
            values[dp] = value;
            if (!Equals(oldValue, value) && dp.Metadata.Changed != null)
            {
                dp.Metadata.Changed(this, new DependencyPropertyChangedEventArgs(oldValue, value));
            }
        }
    }

    public struct Point
    {
        public Point(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; }
        public double Y { get; }
    }

    public struct Size
    {
        public Size(double width, double height)
        {
            Width = width;
            Height = height;
        }

        public double Width { get; }
        public double Height { get; }
    }

    /// <summary>A rectangle; the empty one has no place (X and Y are +infinity) and a negative size.</summary>
    public struct Rect
    {
        private double x;
        private double y;
        private double width;
        private double height;

        public Rect(double x, double y, double width, double height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public static Rect Empty
        {
            get { return new Rect(double.PositiveInfinity, double.PositiveInfinity, double.NegativeInfinity, double.NegativeInfinity); }
        }

        public bool IsEmpty
        {
            get { return width < 0; }
        }

        public double X
        {
            get { return x; }
        }

        public double Y
        {
            get { return y; }
        }

        public double Width
        {
            get { return width; }
        }

        public double Height
        {
            get { return height; }
        }

        public double Left
        {
            get { return x; }
        }

        public double Top
        {
            get { return y; }
        }

        public double Right
        {
            get { return IsEmpty ? double.NegativeInfinity : x + width; }
        }

        public double Bottom
        {
            get { return IsEmpty ? double.NegativeInfinity : y + height; }
        }

        public Point Location
        {
            get { return new Point(x, y); }
        }

        public Point TopLeft
        {
            get { return new Point(Left, Top); }
        }

        public Point TopRight
        {
            get { return new Point(Right, Top); }
        }

        public Point BottomLeft
        {
            get { return new Point(Left, Bottom); }
        }

        public bool Contains(Rect rect)
        {
            return !IsEmpty && !rect.IsEmpty && x <= rect.x && y <= rect.y && Right >= rect.Right && Bottom >= rect.Bottom;
        }

        /// <summary>Becomes the overlap of both rectangles, or Empty where they do not meet.</summary>
        public void Intersect(Rect rect)
        {
            double left = Math.Max(Left, rect.Left);
            double top = Math.Max(Top, rect.Top);
            double right = Math.Min(Right, rect.Right);
            double bottom = Math.Min(Bottom, rect.Bottom);
            this = IsEmpty || rect.IsEmpty || right < left || bottom < top ? Empty : new Rect(left, top, right - left, bottom - top);
        }

        public static bool operator ==(Rect rect1, Rect rect2)
        {
            return rect1.x == rect2.x && rect1.y == rect2.y && rect1.width == rect2.width && rect1.height == rect2.height;
        }

        public static bool operator !=(Rect rect1, Rect rect2)
        {
            return !(rect1 == rect2);
        }

        public override bool Equals(object o)
        {
            return o is Rect && this == (Rect)o;
        }

        public override int GetHashCode()
        {
            return x.GetHashCode() ^ y.GetHashCode() ^ width.GetHashCode() ^ height.GetHashCode();
        }
    }

    // The source rectangle of the window icons' bitmaps (the empty one: the whole icon).
    public struct Int32Rect
    {
        public static Int32Rect Empty
        {
            get { return new Int32Rect(); }
        }
    }
}

namespace System.Windows.Input
{
    // The keys that the block windows and the up-down boxes compare with.
    public enum Key
    {
        None = 0,
        Enter = 6,
        Return = 6,
        End = 21,
        Up = 24,
        Down = 26,
        LeftCtrl = 118,
        RightCtrl = 119
    }
}

namespace System.Windows.Markup
{
    // The base of the helper that the XAML compiler generates into the designer.
    public abstract class InternalTypeHelper
    {
        protected InternalTypeHelper()
        {
        }
    }
}
