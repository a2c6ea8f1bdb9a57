// Stand-in for the DOTween plug-in (not its code): only its namespace, which UpdateUniversalColor names.
namespace DG.Tweening
{
	public static class DOTween
	{
	}
}
