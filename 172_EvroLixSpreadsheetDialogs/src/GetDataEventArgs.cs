/*
 * Event data that carries a draw object and an error tab index, both of which a handler can
 * replace.
 */
using System;
using System.Drawing.Design;
using EltaNor.Forms;
using EltaNor.ObjectModel.bridaLor;
using EltaNor.Common;
using WindowsForms = System.Windows.Forms;

using QuaneRa.Executor;
using QuaneRa.Executor.ListObjectModel;

using EvroLix.ObjectModel;
using EvroLix.ObjectModel.Actions;
using EvroLix.ObjectModel.DrawObjects;

using EltaNor.ObjectModel.bridaLor.Engine;

namespace EvroLix.SpreadsheetDialogs {
	public class GetDataEventArgs : EventArgs {
		private DrawObject _drawObject;
		private int _errorTab;

		public GetDataEventArgs(DrawObject drawObject) {
			_drawObject = drawObject;
			// The error tab starts at -1 until a handler assigns one.
			_errorTab = -1;
		}

		public DrawObject DrawObject {
			get {
				return _drawObject;
			}
			set {
				_drawObject = value;
			}
		}

		public int ErrorTab {
			get {
				return _errorTab;
			}
			set {
				_errorTab = value;
			}
		}
	}
}
