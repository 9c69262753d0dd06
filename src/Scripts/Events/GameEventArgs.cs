/// <summary>
/// Helper class for events. Use this class or derive using a generic to create event objects that are sent
/// via the publish-subscribe communication mechanism.
/// </summary>
public class GameEventArgs {
    private static GameEventArgs _empty;

    /// <summary>
    /// One shared instance, created on first access. Every caller gets the same object back.
    /// </summary>
    public static GameEventArgs Empty
    {
        get
        {
            if (_empty == null)
            {
                _empty = new GameEventArgs();
            }
            return _empty;
        }
    }

    public override string ToString()
    {
        // Prints the runtime type, so a derived args class without its own override shows as
        // "<TypeName> (empty)".
        return string.Format("{0} (empty)", GetType());
    }
};

/// <summary>
/// Use this class in your own game. Create a derived class from this with any type to pass values across events. 
/// This is key to the publish-subscriber mechanism. 
/// </summary>
/// <typeparam name="T"></typeparam>
public class GameEventArgs<T> : GameEventArgs {
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="value">Value of type T that will be passed to the subscriber.</param>
    public GameEventArgs(T value) {
        Value = value;
    }

    /// <summary>
    /// The value of type T that was passed.
    /// </summary>
    public T Value { get; private set; }

    public override string ToString()
    {
        // GetType() on a generic gives a name like "GameEventArgs`1[System.Int32] (5)".
        return string.Format("{0} ({1})", GetType(), this.Value);
    }
};

/// <summary>
/// Use this class in your own game. Create a derived class from this with any type to pass values across events. 
/// This is key to the publish-subscriber mechanism. 
/// </summary>
/// <typeparam name="T"></typeparam>
public class GameEventArgs<T1, T2> : GameEventArgs {
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="value">Value of type T that will be passed to the subscriber.</param>
    public GameEventArgs(T1 val1, T2 val2) {
        Value1 = val1;
        Value2 = val2;
    }

    /// <summary>
    /// The value of type T that was passed.
    /// </summary>
    public T1 Value1;

    public T2 Value2;

    public override string ToString()
    {
        return string.Format("{0} ({1}, {2})", GetType(), Value1, Value2);
    }
};
