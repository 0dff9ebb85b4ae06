// Namespaces that files import but take nothing from: DG.Tweening (the DOTween plug-in), APS and
// UnitySlide (plug-ins not otherwise known), XmlTable and Proto (the project's own; GameDefine has its own
// file). An empty namespace is seen only inside its own assembly, so they are declared here rather than
// in stubs/Plugins.
namespace DG.Tweening { }
namespace APS { }
namespace UnitySlide { }
namespace XmlTable { }
namespace Proto { }
