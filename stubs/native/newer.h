/* Stand-in for the GTK functions newer than 4.8, written from the library's callers
 * (the C# files in src/), used only with a GTK older than those functions.
 * Shared declarations of the stand-in's C files. */
#pragma once
#include <gtk/gtk.h>

typedef enum { GTK_FONT_LEVEL_FAMILY, GTK_FONT_LEVEL_FACE, GTK_FONT_LEVEL_FONT, GTK_FONT_LEVEL_FEATURES } GtkFontLevel;
typedef enum { GTK_FONT_RENDERING_AUTOMATIC, GTK_FONT_RENDERING_MANUAL } GtkFontRendering;
typedef enum {
  GTK_TEXT_BUFFER_NOTIFY_BEFORE_INSERT = 1 << 0, GTK_TEXT_BUFFER_NOTIFY_AFTER_INSERT = 1 << 1,
  GTK_TEXT_BUFFER_NOTIFY_BEFORE_DELETE = 1 << 2, GTK_TEXT_BUFFER_NOTIFY_AFTER_DELETE = 1 << 3
} GtkTextBufferNotifyFlags;
typedef enum { GTK_GRAPHICS_OFFLOAD_ENABLED, GTK_GRAPHICS_OFFLOAD_DISABLED } GtkGraphicsOffloadEnabled;
typedef enum {
  GTK_ACCESSIBLE_PLATFORM_STATE_FOCUSABLE, GTK_ACCESSIBLE_PLATFORM_STATE_FOCUSED, GTK_ACCESSIBLE_PLATFORM_STATE_ACTIVE
} GtkAccessiblePlatformState;
typedef enum {
  GTK_ACCESSIBLE_ANNOUNCEMENT_PRIORITY_LOW, GTK_ACCESSIBLE_ANNOUNCEMENT_PRIORITY_MEDIUM,
  GTK_ACCESSIBLE_ANNOUNCEMENT_PRIORITY_HIGH
} GtkAccessibleAnnouncementPriority;
typedef enum {
  GTK_SVG_ANIMATIONS = 1 << 0, GTK_SVG_SYSTEM_RESOURCES = 1 << 1, GTK_SVG_EXTERNAL_RESOURCES = 1 << 2,
  GTK_SVG_EXTENSIONS = 1 << 3, GTK_SVG_TRADITIONAL_SYMBOLIC = 1 << 4
} GtkSvgFeatures;
typedef enum {
  GTK_SVG_ERROR_INVALID_SYNTAX, GTK_SVG_ERROR_INVALID_ELEMENT, GTK_SVG_ERROR_INVALID_ATTRIBUTE,
  GTK_SVG_ERROR_MISSING_ATTRIBUTE, GTK_SVG_ERROR_INVALID_REFERENCE, GTK_SVG_ERROR_FAILED_UPDATE,
  GTK_SVG_ERROR_FAILED_RENDERING
} GtkSvgError;

/* GTK's dialog error domain (4.10): FAILED, CANCELLED, DISMISSED. */
#define NEWER_DIALOG_ERROR (g_quark_from_static_string ("gtk-dialog-error-quark"))
enum { NEWER_DIALOG_ERROR_FAILED, NEWER_DIALOG_ERROR_CANCELLED, NEWER_DIALOG_ERROR_DISMISSED };

GType gtk_font_level_get_type (void);
GType gtk_graphics_offload_enabled_get_type (void);
GType gtk_accessible_platform_state_get_type (void);
GType gtk_svg_features_get_type (void);
