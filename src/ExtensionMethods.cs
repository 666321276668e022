/*
 * Switches a grid's double buffering on or off by reaching its non-public DoubleBuffered property
 * through reflection.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace ThermoMaster
{
    public static class ExtensionMethods
    {
        public static void DoubleBuffered(this DataGridView dgv, bool setting)
        {
            // Looks up the grid's runtime type, not DataGridView itself.
            Type dgvType = dgv.GetType();
            PropertyInfo pi = dgvType.GetProperty("DoubleBuffered",
                BindingFlags.Instance | BindingFlags.NonPublic);
            pi.SetValue(dgv, setting, null);
        }
    }
}
