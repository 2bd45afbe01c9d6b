// Stand-in for the maker's HaokeControl library, which no package registry serves.
// It holds only what the program uses: ImageButton, a plain Button.
using System.Windows.Controls;

namespace HaokeControl
{
    public class ImageButton : Button
    {
    }
}
