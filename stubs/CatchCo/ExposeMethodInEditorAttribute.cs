// Stand-in for CatchCo's ExposeMethodInEditor plug-in (not its code): the attribute only, which marks a
// method for an inspector button in Unity's editor.
using System;

namespace CatchCo
{
	[AttributeUsage(AttributeTargets.Method)]
	public class ExposeMethodInEditorAttribute : Attribute
	{
	}
}
