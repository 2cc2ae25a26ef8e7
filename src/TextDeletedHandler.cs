/*
 * Declares the handler signature for text-deleted events, carrying TextDeletedArgs.
 */
namespace Gtk {

	using System;

	public delegate void TextDeletedHandler(object o, TextDeletedArgs args);

}
