/*
 * Declares the handler signature for text-inserted events, carrying TextInsertedArgs.
 */
namespace Gtk {

	using System;

	public delegate void TextInsertedHandler(object o, TextInsertedArgs args);

}
