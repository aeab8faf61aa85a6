// Stand-ins for the namespaces of assets that the game's files import and use nothing from:
// DOTween, Touch Controls Kit, Tower Builder and Unity's Standard Assets.
namespace DG.Tweening
{
}

namespace TouchControlsKit
{
}

namespace TowerBuilder
{
}

namespace UnityStandardAssets.Utility
{
}
