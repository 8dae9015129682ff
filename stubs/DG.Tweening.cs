// Stand-in for DOTween (DG.Tweening): imported by the scripts, nothing of it is called.
namespace DG.Tweening { }
