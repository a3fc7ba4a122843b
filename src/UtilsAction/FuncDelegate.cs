namespace UtilsAction
{
	/// <summary>
	/// The call that a Function action makes once.
	/// </summary>
	public delegate void FuncDelegate();
}
