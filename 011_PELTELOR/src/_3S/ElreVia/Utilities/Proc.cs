/*
 * Generic delegates that take zero to two arguments, as actions without results or functions
 * returning R.
 */
namespace _3S.ElreVia.Utilities
{
    public delegate void Proc0();
    public delegate void Proc1<T> (T t);
    public delegate void Proc2<T1, T2>(T1 t1, T2 t2);

    public delegate R Fun0<R>();
    public delegate R Fun1<T, R>(T t);
    public delegate R Fun2<T1, T2, R>(T1 t1, T2 t2);
}
