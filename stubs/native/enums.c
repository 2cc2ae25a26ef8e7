/* Stand-in for the GTK functions newer than 4.8, written from the library's callers
 * (the C# files in src/), used only with a GTK older than those functions.
 * The enum and flags types, registered under GTK's type names with GTK's value nicks. */
#include "newer.h"

G_DEFINE_ENUM_TYPE (GtkFontLevel, gtk_font_level,
  G_DEFINE_ENUM_VALUE (GTK_FONT_LEVEL_FAMILY, "family"),
  G_DEFINE_ENUM_VALUE (GTK_FONT_LEVEL_FACE, "face"),
  G_DEFINE_ENUM_VALUE (GTK_FONT_LEVEL_FONT, "font"),
  G_DEFINE_ENUM_VALUE (GTK_FONT_LEVEL_FEATURES, "features"))

G_DEFINE_ENUM_TYPE (GtkFontRendering, gtk_font_rendering,
  G_DEFINE_ENUM_VALUE (GTK_FONT_RENDERING_AUTOMATIC, "automatic"),
  G_DEFINE_ENUM_VALUE (GTK_FONT_RENDERING_MANUAL, "manual"))

G_DEFINE_FLAGS_TYPE (GtkTextBufferNotifyFlags, gtk_text_buffer_notify_flags,
  G_DEFINE_ENUM_VALUE (GTK_TEXT_BUFFER_NOTIFY_BEFORE_INSERT, "before-insert"),
  G_DEFINE_ENUM_VALUE (GTK_TEXT_BUFFER_NOTIFY_AFTER_INSERT, "after-insert"),
  G_DEFINE_ENUM_VALUE (GTK_TEXT_BUFFER_NOTIFY_BEFORE_DELETE, "before-delete"),
  G_DEFINE_ENUM_VALUE (GTK_TEXT_BUFFER_NOTIFY_AFTER_DELETE, "after-delete"))

G_DEFINE_ENUM_TYPE (GtkGraphicsOffloadEnabled, gtk_graphics_offload_enabled,
  G_DEFINE_ENUM_VALUE (GTK_GRAPHICS_OFFLOAD_ENABLED, "enabled"),
  G_DEFINE_ENUM_VALUE (GTK_GRAPHICS_OFFLOAD_DISABLED, "disabled"))

G_DEFINE_ENUM_TYPE (GtkAccessiblePlatformState, gtk_accessible_platform_state,
  G_DEFINE_ENUM_VALUE (GTK_ACCESSIBLE_PLATFORM_STATE_FOCUSABLE, "focusable"),
  G_DEFINE_ENUM_VALUE (GTK_ACCESSIBLE_PLATFORM_STATE_FOCUSED, "focused"),
  G_DEFINE_ENUM_VALUE (GTK_ACCESSIBLE_PLATFORM_STATE_ACTIVE, "active"))

G_DEFINE_ENUM_TYPE (GtkAccessibleAnnouncementPriority, gtk_accessible_announcement_priority,
  G_DEFINE_ENUM_VALUE (GTK_ACCESSIBLE_ANNOUNCEMENT_PRIORITY_LOW, "low"),
  G_DEFINE_ENUM_VALUE (GTK_ACCESSIBLE_ANNOUNCEMENT_PRIORITY_MEDIUM, "medium"),
  G_DEFINE_ENUM_VALUE (GTK_ACCESSIBLE_ANNOUNCEMENT_PRIORITY_HIGH, "high"))

G_DEFINE_FLAGS_TYPE (GtkSvgFeatures, gtk_svg_features,
  G_DEFINE_ENUM_VALUE (GTK_SVG_ANIMATIONS, "animations"),
  G_DEFINE_ENUM_VALUE (GTK_SVG_SYSTEM_RESOURCES, "system-resources"),
  G_DEFINE_ENUM_VALUE (GTK_SVG_EXTERNAL_RESOURCES, "external-resources"),
  G_DEFINE_ENUM_VALUE (GTK_SVG_EXTENSIONS, "extensions"),
  G_DEFINE_ENUM_VALUE (GTK_SVG_TRADITIONAL_SYMBOLIC, "traditional-symbolic"))

G_DEFINE_ENUM_TYPE (GtkSvgError, gtk_svg_error,
  G_DEFINE_ENUM_VALUE (GTK_SVG_ERROR_INVALID_SYNTAX, "invalid-syntax"),
  G_DEFINE_ENUM_VALUE (GTK_SVG_ERROR_INVALID_ELEMENT, "invalid-element"),
  G_DEFINE_ENUM_VALUE (GTK_SVG_ERROR_INVALID_ATTRIBUTE, "invalid-attribute"),
  G_DEFINE_ENUM_VALUE (GTK_SVG_ERROR_MISSING_ATTRIBUTE, "missing-attribute"),
  G_DEFINE_ENUM_VALUE (GTK_SVG_ERROR_INVALID_REFERENCE, "invalid-reference"),
  G_DEFINE_ENUM_VALUE (GTK_SVG_ERROR_FAILED_UPDATE, "failed-update"),
  G_DEFINE_ENUM_VALUE (GTK_SVG_ERROR_FAILED_RENDERING, "failed-rendering"))
