// Stand-in for the missing TelriRo library: general-purpose generic delegates, named by argument count.
namespace TelriRo
{
    public delegate void GenericDelegate0();

    public delegate void GenericDelegate1<T1>(T1 arg1);

    public delegate TR GenericDelegate1<TR, T1>(T1 arg1);

    public delegate TR GenericDelegate4<TR, T1, T2, T3, T4>(T1 arg1, T2 arg2, T3 arg3, T4 arg4);

    public delegate TR GenericDelegate5<TR, T1, T2, T3, T4, T5>(T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5);
}
