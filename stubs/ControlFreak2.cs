// Stand-in for the ControlFreak2 touch-controls library: the button type that gameplaymanager holds.
namespace ControlFreak2
{
	public class TouchButton { }
}
