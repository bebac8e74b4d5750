// Namespaces that game files import (using) but from which they take no type of their own; each is
// declared here so that its using compiles.
//   Game.Data: FailureManage, GameManage    Tools: LoseBoard
//   TCheat: SpriteManage, activitysListMenuManager    Fenratro.Data: iapControl
//   Cryption: mailListMenu    RALREREXGameSystem: pcBtnInPcUpgradeMenu_new
//   belteNiaMessageId: vipInputRewardControl
// (T.Cheat, imported by stepDock and timeDock, is declared by T.Cheat.Type in TInt.cs.)
namespace Game.Data { }
namespace Tools { }
namespace TCheat { }
namespace Fenratro.Data { }
namespace Cryption { }
namespace RALREREXGameSystem { }
namespace belteNiaMessageId { }
