// Stand-in for DOTween's namespace: nothing of it is called, so it only lets `using DG.Tweening;` stand.
namespace DG.Tweening {
	class Unused { }
}
