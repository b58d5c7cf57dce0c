// ScaleControl.cs と ProgressForm.cs が using する名前空間 (使われる型は持たない)
namespace Evnevo.CSAM.WPF
{
}
