/// <summary>
/// Takes three arguments plus a fourth by ref that the handler can reassign.
/// </summary>
delegate void d<T1, T2, T3, T4> (T1 arg1, T2 arg2, T3 arg3, ref T4 arg4);
