using System.Windows.Forms;

namespace Selnerix.RF.UI
{
    /// <summary>
    /// Boton que muestra su imagen
    /// </summary>
    public class Botonimagen : PictureBox
    {
    }
}
