/*
 * Holds one value of type T and calls onValueChanged with the old and new values whenever the
 * setter assigns a value that Equals reports as different.
 */
using UnityEngine;

public class Bindable<T>
{
    public delegate void ValueChangedHandler(T oldValue, T newValue);
    public ValueChangedHandler onValueChanged;

    private T tValue;

    public Bindable()
    {
    }

    public T Value
    {
        get
        {
            return tValue;
        }
        set
        {
            // Static object.Equals treats two nulls as equal, so re-assigning the current value
            // raises no notification.
            if (!Equals(tValue, value))
            {
                var oldValue = tValue;
                // The field is stored before handlers run, so a handler reading Value sees the new
                // value.
                tValue = value;
                ExecuteValueChanged(oldValue, value);
            }
        }
    }

    private void ExecuteValueChanged(T oldValue, T newValue)
    {
        if (onValueChanged != null)
        {
            onValueChanged(oldValue, newValue);
        }
    }

    public override string ToString()
    {
        return (Value != null ? Value.ToString() : "null");
    }
}
