/*
 * Event argument type that carries one true/false flag to handlers of an event raised elsewhere.
 * The flag is set in the constructor and read or changed through a property backed by a private
 * field.
 */
using System;
using System.IO;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;

using Java.Util;
using Java.Lang;


using Newtonsoft.Json;
using Android.Provider;
using Android.Graphics;
using Android.Graphics.Drawables;
using Stream = System.IO.Stream;
using CyviMex;
using CyviMex.Models;

using Newtonsoft.Json.Linq;

using Android.Text;
using AndroidX.RecyclerView.Widget;

namespace CyviMex.Fragments
{
    class CarInspectionEventArgs : EventArgs
    {
        private bool checkCompleted;
        public bool Oncompleted
        {
            get { return checkCompleted; }
            set { checkCompleted = value; }
        }
        /// <summary>
        /// Passes the flag straight through the property setter.
        /// </summary>
        public CarInspectionEventArgs(bool onchecked)
        {
            this.Oncompleted = onchecked;
        }
    }
}
