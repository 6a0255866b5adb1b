// Stands in for DOTween (DG.Tweening) and the ixsarix common library: src/ only has `using` of them.
namespace DG.Tweening
{
}

namespace com.ixsarix.common
{
}
