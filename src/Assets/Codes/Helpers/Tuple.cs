/*
 * Immutable pair created through the Tuple factories, because its setters are private and its
 * constructor internal; NewFS pairs a Frame with a string.
 */
using System;

public class Tuple<T1, T2> {
    internal Tuple(T1 first, T2 second) {
        First = first;
        Second = second;
    }

    public T1 First { get; private set; }

    public T2 Second { get; private set; }
}
public static class Tuple {
    public static Tuple<T1, T2> New<T1, T2>(T1 first, T2 second) {
        return new Tuple<T1, T2>(first, second);
    }
    public static Tuple<Frame, string> NewFS(Frame f, string s) {
        return new Tuple<Frame, string>(f, s);
    }
    /// <summary>
    /// Builds the Frame from the four floats in the order given before pairing it.
    /// </summary>
    public static Tuple<Frame, string> NewFS(float cx, float cy, float w, float h, string s) {
        return new Tuple<Frame, string>(new Frame(cx, cy,w,h), s);
    }
}
