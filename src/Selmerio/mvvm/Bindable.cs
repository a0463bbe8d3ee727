using System;

namespace Selmerio.mvvm
{
    /// <summary>
    /// A Bindable holds a View Model value and provides change notification when the value changes.
    /// </summary>
    /// <typeparam name="T">the type of the data</typeparam>
    public class Bindable<T>
    {
        // 增加callback
        public delegate void ValueChangedHandler(T oldValue, T newValue);
        /// <summary>
        /// This is a public field, so assigning it with = replaces every subscriber. Handlers run
        /// after the new value is stored.
        /// </summary>
        public ValueChangedHandler onValueChanged;
        private T tValue;
        public T Value
        {
            get { return tValue; }
            // Values are compared with object.Equals, so setting an equal value, including null
            // over null, raises no notification. Value types are boxed for the check.
            set
            {
                // 只有设置了不同的值，才执行
                if (object.Equals(tValue, value) == false)
                {
                    T oldValue = tValue;
                    tValue = value;

                    // 执行设置值之后的传递行为
                    ExecuteValueChanged(oldValue, tValue);
                }
            }
        }
        // 执行ValueChanged，通知其它对象
        private void ExecuteValueChanged(T oldValue, T newValue)
        {
            if (onValueChanged != null)
            {
                onValueChanged(oldValue, newValue);
            }
        }

        public override string ToString()
        {
            return (Value != null) ? Value.ToString() : "null";
        }
    }
}
