/* Stand-in for the GTK functions newer than 4.8, written from the library's callers
 * (the C# files in src/), used only with a GTK older than those functions.
 * Widgets: GtkFontDialog and GtkFontDialogButton, GtkGraphicsOffload, GtkPopoverBin, and GtkVideo's graphics-offload. */
#include "newer.h"

#define PFLAGS (G_PARAM_READWRITE | G_PARAM_STATIC_STRINGS | G_PARAM_EXPLICIT_NOTIFY)

static void
notify (gpointer self, GParamSpec *pspec)
{
  g_object_notify_by_pspec (G_OBJECT (self), pspec);
}

/* Replaces the widget in *slot (a child of self) by child; notifies pspec when it changed. */
static gboolean
set_child (GtkWidget *self, GtkWidget **slot, GtkWidget *child, GParamSpec *pspec)
{
  if (*slot == child)
    return FALSE;
  if (child)
    g_return_val_if_fail (gtk_widget_get_parent (child) == NULL, FALSE);
  g_clear_pointer (slot, gtk_widget_unparent);
  *slot = child;
  if (child)
    gtk_widget_set_parent (child, self);
  if (pspec)
    notify (self, pspec);
  return TRUE;
}

/* ---- GtkFontDialog: the object the button holds (a click uses GTK 4.8's font chooser). ---- */

typedef struct { GObject parent; } GtkFontDialog;
typedef GObjectClass GtkFontDialogClass;

G_DEFINE_TYPE (GtkFontDialog, gtk_font_dialog, G_TYPE_OBJECT)

static void gtk_font_dialog_init (GtkFontDialog *self) { }
static void gtk_font_dialog_class_init (GtkFontDialogClass *klass) { }

GtkFontDialog *
gtk_font_dialog_new (void)
{
  return g_object_new (gtk_font_dialog_get_type (), NULL);
}

/* ---- GtkFontDialogButton: a GtkButton child labelled with the font; a click opens
 * GTK 4.8's font chooser dialog. ---- */

typedef struct {
  GtkWidget parent;
  GtkWidget *button, *label;
  GObject *dialog;
  PangoFontDescription *font_desc;
  char *font_features;
  PangoLanguage *language;
  GtkFontLevel level;
  gboolean use_font, use_size;
} GtkFontDialogButton;
typedef GtkWidgetClass GtkFontDialogButtonClass;

enum { FB_PROP_0, FB_PROP_DIALOG, FB_PROP_FONT_DESC, FB_PROP_FONT_FEATURES, FB_PROP_LANGUAGE,
       FB_PROP_LEVEL, FB_PROP_USE_FONT, FB_PROP_USE_SIZE, FB_N };
static GParamSpec *fb_props[FB_N];

G_DEFINE_TYPE (GtkFontDialogButton, gtk_font_dialog_button, GTK_TYPE_WIDGET)
#define FONT_BUTTON(o) (G_TYPE_CHECK_INSTANCE_CAST ((o), gtk_font_dialog_button_get_type (), GtkFontDialogButton))
#define IS_FONT_BUTTON(o) (G_TYPE_CHECK_INSTANCE_TYPE ((o), gtk_font_dialog_button_get_type ()))

static void
fb_update_label (GtkFontDialogButton *self)
{
  static const PangoFontMask keep[] = {
    PANGO_FONT_MASK_FAMILY,
    PANGO_FONT_MASK_FAMILY | PANGO_FONT_MASK_STYLE | PANGO_FONT_MASK_VARIANT | PANGO_FONT_MASK_WEIGHT | PANGO_FONT_MASK_STRETCH,
  };
  PangoFontDescription *shown;
  PangoAttrList *attrs;
  char *text;

  if (self->font_desc == NULL)
    {
      gtk_label_set_text (GTK_LABEL (self->label), "Font");
      gtk_label_set_attributes (GTK_LABEL (self->label), NULL);
      return;
    }
  shown = pango_font_description_copy (self->font_desc);
  if (self->level < G_N_ELEMENTS (keep))
    pango_font_description_unset_fields (shown, ~keep[self->level]);
  text = pango_font_description_to_string (shown);
  gtk_label_set_text (GTK_LABEL (self->label), text);
  g_free (text);
  pango_font_description_free (shown);

  attrs = pango_attr_list_new ();
  if (self->use_font)
    {
      shown = pango_font_description_copy (self->font_desc);
      if (!self->use_size)
        pango_font_description_unset_fields (shown, PANGO_FONT_MASK_SIZE);
      pango_attr_list_insert (attrs, pango_attr_font_desc_new (shown));
      pango_font_description_free (shown);
    }
  gtk_label_set_attributes (GTK_LABEL (self->label), attrs);
  pango_attr_list_unref (attrs);
}

void
gtk_font_dialog_button_set_font_desc (GtkFontDialogButton *self, const PangoFontDescription *font_desc)
{
  g_return_if_fail (IS_FONT_BUTTON (self));
  if (self->font_desc == font_desc || (self->font_desc && font_desc && pango_font_description_equal (self->font_desc, font_desc)))
    return;
  g_clear_pointer (&self->font_desc, pango_font_description_free);
  self->font_desc = font_desc ? pango_font_description_copy (font_desc) : NULL;
  fb_update_label (self);
  notify (self, fb_props[FB_PROP_FONT_DESC]);
}

void
gtk_font_dialog_button_set_font_features (GtkFontDialogButton *self, const char *font_features)
{
  g_return_if_fail (IS_FONT_BUTTON (self));
  if (g_strcmp0 (self->font_features, font_features) == 0)
    return;
  g_free (self->font_features);
  self->font_features = g_strdup (font_features);
  notify (self, fb_props[FB_PROP_FONT_FEATURES]);
}

void
gtk_font_dialog_button_set_language (GtkFontDialogButton *self, PangoLanguage *language)
{
  g_return_if_fail (IS_FONT_BUTTON (self));
  if (self->language == language)
    return;
  self->language = language;
  notify (self, fb_props[FB_PROP_LANGUAGE]);
}

static void
fb_response (GtkDialog *chooser, int response, GtkFontDialogButton *self)
{
  if (response == GTK_RESPONSE_OK)
    {
      PangoFontDescription *desc = gtk_font_chooser_get_font_desc (GTK_FONT_CHOOSER (chooser));
      char *features = gtk_font_chooser_get_font_features (GTK_FONT_CHOOSER (chooser));
      char *lang = gtk_font_chooser_get_language (GTK_FONT_CHOOSER (chooser));
      g_object_freeze_notify (G_OBJECT (self));
      if (desc)
        gtk_font_dialog_button_set_font_desc (self, desc);
      gtk_font_dialog_button_set_font_features (self, features && *features ? features : NULL);
      if (lang && *lang)
        gtk_font_dialog_button_set_language (self, pango_language_from_string (lang));
      g_object_thaw_notify (G_OBJECT (self));
      g_clear_pointer (&desc, pango_font_description_free);
      g_free (features);
      g_free (lang);
    }
  gtk_window_destroy (GTK_WINDOW (chooser));
  g_object_unref (self);
}

/* GTK 4.8's chooser fills its font list after it shows, then selects the list's first font:
 * the button's font is selected again once the list is there. */
static void
fb_chooser_filled (GtkFontChooser *chooser, GParamSpec *pspec, PangoFontDescription *desc)
{
  char *font = gtk_font_chooser_get_font (chooser);
  if (font == NULL)
    return;
  g_free (font);
  g_signal_handlers_disconnect_by_func (chooser, fb_chooser_filled, desc);
  gtk_font_chooser_set_font_desc (chooser, desc);
}

static void
fb_clicked (GtkButton *button, GtkFontDialogButton *self)
{
  static const GtkFontChooserLevel levels[] = {
    GTK_FONT_CHOOSER_LEVEL_FAMILY,
    GTK_FONT_CHOOSER_LEVEL_FAMILY | GTK_FONT_CHOOSER_LEVEL_STYLE,
    GTK_FONT_CHOOSER_LEVEL_FAMILY | GTK_FONT_CHOOSER_LEVEL_STYLE | GTK_FONT_CHOOSER_LEVEL_SIZE,
    GTK_FONT_CHOOSER_LEVEL_FAMILY | GTK_FONT_CHOOSER_LEVEL_STYLE | GTK_FONT_CHOOSER_LEVEL_SIZE | GTK_FONT_CHOOSER_LEVEL_FEATURES,
  };
  GtkRoot *root = gtk_widget_get_root (GTK_WIDGET (self));
  GtkWidget *chooser = gtk_font_chooser_dialog_new (NULL, GTK_IS_WINDOW (root) ? GTK_WINDOW (root) : NULL);

  gtk_window_set_modal (GTK_WINDOW (chooser), TRUE);
  gtk_font_chooser_set_level (GTK_FONT_CHOOSER (chooser), levels[self->level]);
  if (self->font_desc)
    {
      gtk_font_chooser_set_font_desc (GTK_FONT_CHOOSER (chooser), self->font_desc);
      g_signal_connect_data (chooser, "notify::font", G_CALLBACK (fb_chooser_filled),
                             pango_font_description_copy (self->font_desc), (GClosureNotify) pango_font_description_free, 0);
    }
  if (self->language)
    gtk_font_chooser_set_language (GTK_FONT_CHOOSER (chooser), pango_language_to_string (self->language));
  g_signal_connect (chooser, "response", G_CALLBACK (fb_response), g_object_ref (self));
  gtk_window_present (GTK_WINDOW (chooser));
}

static void
fb_activate (GtkFontDialogButton *self)
{
  gtk_widget_activate (self->button);
}

static void
gtk_font_dialog_button_init (GtkFontDialogButton *self)
{
  self->level = GTK_FONT_LEVEL_FONT;
  self->label = gtk_label_new (NULL);
  self->button = gtk_button_new ();
  gtk_button_set_child (GTK_BUTTON (self->button), self->label);
  g_signal_connect (self->button, "clicked", G_CALLBACK (fb_clicked), self);
  gtk_widget_set_parent (self->button, GTK_WIDGET (self));
  fb_update_label (self);
}

static void
fb_dispose (GObject *o)
{
  GtkFontDialogButton *self = FONT_BUTTON (o);
  g_clear_pointer (&self->button, gtk_widget_unparent);
  g_clear_object (&self->dialog);
  G_OBJECT_CLASS (gtk_font_dialog_button_parent_class)->dispose (o);
}

static void
fb_finalize (GObject *o)
{
  GtkFontDialogButton *self = FONT_BUTTON (o);
  g_clear_pointer (&self->font_desc, pango_font_description_free);
  g_free (self->font_features);
  G_OBJECT_CLASS (gtk_font_dialog_button_parent_class)->finalize (o);
}

void
gtk_font_dialog_button_set_dialog (GtkFontDialogButton *self, GObject *dialog)
{
  g_return_if_fail (IS_FONT_BUTTON (self));
  g_return_if_fail (dialog == NULL || G_TYPE_CHECK_INSTANCE_TYPE (dialog, gtk_font_dialog_get_type ()));
  if (g_set_object (&self->dialog, dialog))
    notify (self, fb_props[FB_PROP_DIALOG]);
}

void
gtk_font_dialog_button_set_level (GtkFontDialogButton *self, GtkFontLevel level)
{
  g_return_if_fail (IS_FONT_BUTTON (self));
  g_return_if_fail (level <= GTK_FONT_LEVEL_FEATURES);
  if (self->level == level)
    return;
  self->level = level;
  fb_update_label (self);
  notify (self, fb_props[FB_PROP_LEVEL]);
}

static void
fb_set_flag (GtkFontDialogButton *self, gboolean *field, gboolean value, int prop)
{
  g_return_if_fail (IS_FONT_BUTTON (self));
  value = !!value;
  if (*field == value)
    return;
  *field = value;
  fb_update_label (self);
  notify (self, fb_props[prop]);
}

void gtk_font_dialog_button_set_use_font (GtkFontDialogButton *self, gboolean v) { fb_set_flag (self, &self->use_font, v, FB_PROP_USE_FONT); }
void gtk_font_dialog_button_set_use_size (GtkFontDialogButton *self, gboolean v) { fb_set_flag (self, &self->use_size, v, FB_PROP_USE_SIZE); }
gboolean gtk_font_dialog_button_get_use_font (GtkFontDialogButton *self) { g_return_val_if_fail (IS_FONT_BUTTON (self), FALSE); return self->use_font; }
gboolean gtk_font_dialog_button_get_use_size (GtkFontDialogButton *self) { g_return_val_if_fail (IS_FONT_BUTTON (self), FALSE); return self->use_size; }
GObject *gtk_font_dialog_button_get_dialog (GtkFontDialogButton *self) { g_return_val_if_fail (IS_FONT_BUTTON (self), NULL); return self->dialog; }
PangoFontDescription *gtk_font_dialog_button_get_font_desc (GtkFontDialogButton *self) { g_return_val_if_fail (IS_FONT_BUTTON (self), NULL); return self->font_desc; }
const char *gtk_font_dialog_button_get_font_features (GtkFontDialogButton *self) { g_return_val_if_fail (IS_FONT_BUTTON (self), NULL); return self->font_features; }
PangoLanguage *gtk_font_dialog_button_get_language (GtkFontDialogButton *self) { g_return_val_if_fail (IS_FONT_BUTTON (self), NULL); return self->language; }
GtkFontLevel gtk_font_dialog_button_get_level (GtkFontDialogButton *self) { g_return_val_if_fail (IS_FONT_BUTTON (self), GTK_FONT_LEVEL_FONT); return self->level; }

static void
fb_set_property (GObject *o, guint id, const GValue *v, GParamSpec *pspec)
{
  GtkFontDialogButton *self = FONT_BUTTON (o);
  switch (id)
    {
    case FB_PROP_DIALOG: gtk_font_dialog_button_set_dialog (self, g_value_get_object (v)); break;
    case FB_PROP_FONT_DESC: gtk_font_dialog_button_set_font_desc (self, g_value_get_boxed (v)); break;
    case FB_PROP_FONT_FEATURES: gtk_font_dialog_button_set_font_features (self, g_value_get_string (v)); break;
    case FB_PROP_LANGUAGE: gtk_font_dialog_button_set_language (self, g_value_get_boxed (v)); break;
    case FB_PROP_LEVEL: gtk_font_dialog_button_set_level (self, g_value_get_enum (v)); break;
    case FB_PROP_USE_FONT: gtk_font_dialog_button_set_use_font (self, g_value_get_boolean (v)); break;
    case FB_PROP_USE_SIZE: gtk_font_dialog_button_set_use_size (self, g_value_get_boolean (v)); break;
    default: G_OBJECT_WARN_INVALID_PROPERTY_ID (o, id, pspec);
    }
}

static void
fb_get_property (GObject *o, guint id, GValue *v, GParamSpec *pspec)
{
  GtkFontDialogButton *self = FONT_BUTTON (o);
  switch (id)
    {
    case FB_PROP_DIALOG: g_value_set_object (v, self->dialog); break;
    case FB_PROP_FONT_DESC: g_value_set_boxed (v, self->font_desc); break;
    case FB_PROP_FONT_FEATURES: g_value_set_string (v, self->font_features); break;
    case FB_PROP_LANGUAGE: g_value_set_boxed (v, self->language); break;
    case FB_PROP_LEVEL: g_value_set_enum (v, self->level); break;
    case FB_PROP_USE_FONT: g_value_set_boolean (v, self->use_font); break;
    case FB_PROP_USE_SIZE: g_value_set_boolean (v, self->use_size); break;
    default: G_OBJECT_WARN_INVALID_PROPERTY_ID (o, id, pspec);
    }
}

static void
gtk_font_dialog_button_class_init (GtkFontDialogButtonClass *klass)
{
  GObjectClass *oc = G_OBJECT_CLASS (klass);
  guint activate;

  oc->dispose = fb_dispose;
  oc->finalize = fb_finalize;
  oc->set_property = fb_set_property;
  oc->get_property = fb_get_property;
  fb_props[FB_PROP_DIALOG] = g_param_spec_object ("dialog", NULL, NULL, gtk_font_dialog_get_type (), PFLAGS);
  fb_props[FB_PROP_FONT_DESC] = g_param_spec_boxed ("font-desc", NULL, NULL, PANGO_TYPE_FONT_DESCRIPTION, PFLAGS);
  fb_props[FB_PROP_FONT_FEATURES] = g_param_spec_string ("font-features", NULL, NULL, NULL, PFLAGS);
  fb_props[FB_PROP_LANGUAGE] = g_param_spec_boxed ("language", NULL, NULL, PANGO_TYPE_LANGUAGE, PFLAGS);
  fb_props[FB_PROP_LEVEL] = g_param_spec_enum ("level", NULL, NULL, gtk_font_level_get_type (), GTK_FONT_LEVEL_FONT, PFLAGS);
  fb_props[FB_PROP_USE_FONT] = g_param_spec_boolean ("use-font", NULL, NULL, FALSE, PFLAGS);
  fb_props[FB_PROP_USE_SIZE] = g_param_spec_boolean ("use-size", NULL, NULL, FALSE, PFLAGS);
  g_object_class_install_properties (oc, FB_N, fb_props);

  activate = g_signal_new_class_handler ("activate", G_TYPE_FROM_CLASS (klass), G_SIGNAL_RUN_FIRST | G_SIGNAL_ACTION,
                                         G_CALLBACK (fb_activate), NULL, NULL, NULL, G_TYPE_NONE, 0);
  gtk_widget_class_set_activate_signal (klass, activate);
  gtk_widget_class_set_layout_manager_type (klass, GTK_TYPE_BIN_LAYOUT);
  gtk_widget_class_set_css_name (klass, "fontbutton");
}

GtkWidget *
gtk_font_dialog_button_new (GObject *dialog)
{
  GtkWidget *self = g_object_new (gtk_font_dialog_button_get_type (), "dialog", dialog, NULL);
  g_clear_object (&dialog); /* the dialog is taken over by the new button */
  return self;
}

/* ---- GtkGraphicsOffload: one child filling it; a black background drawn when asked. ---- */

typedef struct {
  GtkWidget parent;
  GtkWidget *child;
  GtkGraphicsOffloadEnabled enabled;
  gboolean black_background;
} GtkGraphicsOffload;
typedef GtkWidgetClass GtkGraphicsOffloadClass;

enum { GO_PROP_0, GO_PROP_CHILD, GO_PROP_ENABLED, GO_PROP_BLACK, GO_N };
static GParamSpec *go_props[GO_N];

G_DEFINE_TYPE (GtkGraphicsOffload, gtk_graphics_offload, GTK_TYPE_WIDGET)
#define OFFLOAD(o) (G_TYPE_CHECK_INSTANCE_CAST ((o), gtk_graphics_offload_get_type (), GtkGraphicsOffload))
#define IS_OFFLOAD(o) (G_TYPE_CHECK_INSTANCE_TYPE ((o), gtk_graphics_offload_get_type ()))

static void gtk_graphics_offload_init (GtkGraphicsOffload *self) { }

static void
go_dispose (GObject *o)
{
  g_clear_pointer (&OFFLOAD (o)->child, gtk_widget_unparent);
  G_OBJECT_CLASS (gtk_graphics_offload_parent_class)->dispose (o);
}

static void
go_snapshot (GtkWidget *widget, GtkSnapshot *snapshot)
{
  GtkGraphicsOffload *self = OFFLOAD (widget);
  if (self->black_background)
    gtk_snapshot_append_color (snapshot, &(GdkRGBA) { 0, 0, 0, 1 },
                               &GRAPHENE_RECT_INIT (0, 0, gtk_widget_get_width (widget), gtk_widget_get_height (widget)));
  if (self->child)
    gtk_widget_snapshot_child (widget, self->child, snapshot);
}

void
gtk_graphics_offload_set_child (GtkGraphicsOffload *self, GtkWidget *child)
{
  g_return_if_fail (IS_OFFLOAD (self));
  g_return_if_fail (child == NULL || GTK_IS_WIDGET (child));
  set_child (GTK_WIDGET (self), &self->child, child, go_props[GO_PROP_CHILD]);
}

void
gtk_graphics_offload_set_enabled (GtkGraphicsOffload *self, GtkGraphicsOffloadEnabled enabled)
{
  g_return_if_fail (IS_OFFLOAD (self));
  g_return_if_fail (enabled <= GTK_GRAPHICS_OFFLOAD_DISABLED);
  if (self->enabled == enabled)
    return;
  self->enabled = enabled;
  notify (self, go_props[GO_PROP_ENABLED]);
}

void
gtk_graphics_offload_set_black_background (GtkGraphicsOffload *self, gboolean value)
{
  g_return_if_fail (IS_OFFLOAD (self));
  value = !!value;
  if (self->black_background == value)
    return;
  self->black_background = value;
  gtk_widget_queue_draw (GTK_WIDGET (self));
  notify (self, go_props[GO_PROP_BLACK]);
}

GtkWidget *gtk_graphics_offload_get_child (GtkGraphicsOffload *self) { g_return_val_if_fail (IS_OFFLOAD (self), NULL); return self->child; }
GtkGraphicsOffloadEnabled gtk_graphics_offload_get_enabled (GtkGraphicsOffload *self) { g_return_val_if_fail (IS_OFFLOAD (self), 0); return self->enabled; }
gboolean gtk_graphics_offload_get_black_background (GtkGraphicsOffload *self) { g_return_val_if_fail (IS_OFFLOAD (self), FALSE); return self->black_background; }

static void
go_set_property (GObject *o, guint id, const GValue *v, GParamSpec *pspec)
{
  GtkGraphicsOffload *self = OFFLOAD (o);
  switch (id)
    {
    case GO_PROP_CHILD: gtk_graphics_offload_set_child (self, g_value_get_object (v)); break;
    case GO_PROP_ENABLED: gtk_graphics_offload_set_enabled (self, g_value_get_enum (v)); break;
    case GO_PROP_BLACK: gtk_graphics_offload_set_black_background (self, g_value_get_boolean (v)); break;
    default: G_OBJECT_WARN_INVALID_PROPERTY_ID (o, id, pspec);
    }
}

static void
go_get_property (GObject *o, guint id, GValue *v, GParamSpec *pspec)
{
  GtkGraphicsOffload *self = OFFLOAD (o);
  switch (id)
    {
    case GO_PROP_CHILD: g_value_set_object (v, self->child); break;
    case GO_PROP_ENABLED: g_value_set_enum (v, self->enabled); break;
    case GO_PROP_BLACK: g_value_set_boolean (v, self->black_background); break;
    default: G_OBJECT_WARN_INVALID_PROPERTY_ID (o, id, pspec);
    }
}

static void
gtk_graphics_offload_class_init (GtkGraphicsOffloadClass *klass)
{
  GObjectClass *oc = G_OBJECT_CLASS (klass);
  oc->dispose = go_dispose;
  oc->set_property = go_set_property;
  oc->get_property = go_get_property;
  klass->snapshot = go_snapshot;
  go_props[GO_PROP_CHILD] = g_param_spec_object ("child", NULL, NULL, GTK_TYPE_WIDGET, PFLAGS);
  go_props[GO_PROP_ENABLED] = g_param_spec_enum ("enabled", NULL, NULL, gtk_graphics_offload_enabled_get_type (),
                                                 GTK_GRAPHICS_OFFLOAD_ENABLED, PFLAGS);
  go_props[GO_PROP_BLACK] = g_param_spec_boolean ("black-background", NULL, NULL, FALSE, PFLAGS);
  g_object_class_install_properties (oc, GO_N, go_props);
  gtk_widget_class_set_layout_manager_type (klass, GTK_TYPE_BIN_LAYOUT);
  gtk_widget_class_set_css_name (klass, "graphicsoffload");
}

GtkWidget *
gtk_graphics_offload_new (GtkWidget *child)
{
  return g_object_new (gtk_graphics_offload_get_type (), "child", child, NULL);
}

/* GtkVideo:graphics-offload, kept on the video object (default: disabled, as GTK has it). */
GtkGraphicsOffloadEnabled
gtk_video_get_graphics_offload (GtkVideo *self)
{
  g_return_val_if_fail (GTK_IS_VIDEO (self), GTK_GRAPHICS_OFFLOAD_DISABLED);
  gpointer v = g_object_get_data (G_OBJECT (self), "gtk-graphics-offload");
  return v ? GPOINTER_TO_INT (v) - 1 : GTK_GRAPHICS_OFFLOAD_DISABLED;
}

void
gtk_video_set_graphics_offload (GtkVideo *self, GtkGraphicsOffloadEnabled enabled)
{
  g_return_if_fail (GTK_IS_VIDEO (self));
  g_return_if_fail (enabled <= GTK_GRAPHICS_OFFLOAD_DISABLED);
  g_object_set_data (G_OBJECT (self), "gtk-graphics-offload", GINT_TO_POINTER (enabled + 1));
}

/* ---- GtkPopoverBin: a child plus a popover (given, or made from a menu model). ---- */

typedef struct {
  GtkWidget parent;
  GtkWidget *child;
  GtkWidget *popover;   /* set with set_popover */
  GMenuModel *menu_model;
  GtkWidget *shown;     /* the popover parented to the bin: popover, or one made from menu_model */
  gboolean handle_input;
} GtkPopoverBin;
typedef GtkWidgetClass GtkPopoverBinClass;

enum { PB_PROP_0, PB_PROP_CHILD, PB_PROP_POPOVER, PB_PROP_MENU_MODEL, PB_PROP_HANDLE_INPUT, PB_N };
static GParamSpec *pb_props[PB_N];

G_DEFINE_TYPE (GtkPopoverBin, gtk_popover_bin, GTK_TYPE_WIDGET)
#define POPOVER_BIN(o) (G_TYPE_CHECK_INSTANCE_CAST ((o), gtk_popover_bin_get_type (), GtkPopoverBin))
#define IS_POPOVER_BIN(o) (G_TYPE_CHECK_INSTANCE_TYPE ((o), gtk_popover_bin_get_type ()))

static void
pb_pressed (GtkGestureClick *gesture, int n_press, double x, double y, GtkPopoverBin *self)
{
  if (!self->handle_input || self->shown == NULL)
    return;
  gtk_popover_set_pointing_to (GTK_POPOVER (self->shown), &(GdkRectangle) { (int) x, (int) y, 1, 1 });
  gtk_popover_popup (GTK_POPOVER (self->shown));
  gtk_gesture_set_state (GTK_GESTURE (gesture), GTK_EVENT_SEQUENCE_CLAIMED);
}

static void
gtk_popover_bin_init (GtkPopoverBin *self)
{
  GtkGesture *click = gtk_gesture_click_new ();
  gtk_gesture_single_set_button (GTK_GESTURE_SINGLE (click), GDK_BUTTON_SECONDARY);
  g_signal_connect (click, "pressed", G_CALLBACK (pb_pressed), self);
  gtk_widget_add_controller (GTK_WIDGET (self), GTK_EVENT_CONTROLLER (click));
}

static void
pb_dispose (GObject *o)
{
  GtkPopoverBin *self = POPOVER_BIN (o);
  g_clear_pointer (&self->child, gtk_widget_unparent);
  g_clear_pointer (&self->shown, gtk_widget_unparent);
  self->popover = NULL;
  g_clear_object (&self->menu_model);
  G_OBJECT_CLASS (gtk_popover_bin_parent_class)->dispose (o);
}

static void
pb_measure (GtkWidget *widget, GtkOrientation orientation, int for_size,
            int *min, int *nat, int *min_base, int *nat_base)
{
  GtkPopoverBin *self = POPOVER_BIN (widget);
  if (self->child)
    gtk_widget_measure (self->child, orientation, for_size, min, nat, min_base, nat_base);
}

static void
pb_size_allocate (GtkWidget *widget, int width, int height, int baseline)
{
  GtkPopoverBin *self = POPOVER_BIN (widget);
  if (self->child)
    gtk_widget_allocate (self->child, width, height, baseline, NULL);
  if (self->shown)
    gtk_popover_present (GTK_POPOVER (self->shown));
}

/* Parents popover to the bin in place of the one shown before. */
static void
pb_show_popover (GtkPopoverBin *self, GtkWidget *popover)
{
  if (self->shown == popover)
    return;
  g_clear_pointer (&self->shown, gtk_widget_unparent);
  self->shown = popover;
  if (popover)
    gtk_widget_set_parent (popover, GTK_WIDGET (self));
}

void
gtk_popover_bin_set_child (GtkPopoverBin *self, GtkWidget *child)
{
  g_return_if_fail (IS_POPOVER_BIN (self));
  g_return_if_fail (child == NULL || GTK_IS_WIDGET (child));
  set_child (GTK_WIDGET (self), &self->child, child, pb_props[PB_PROP_CHILD]);
}

void
gtk_popover_bin_set_popover (GtkPopoverBin *self, GtkWidget *popover)
{
  g_return_if_fail (IS_POPOVER_BIN (self));
  g_return_if_fail (popover == NULL || GTK_IS_POPOVER (popover));
  if (self->popover == popover)
    return;
  g_object_freeze_notify (G_OBJECT (self));
  if (self->menu_model)
    {
      g_clear_object (&self->menu_model);
      notify (self, pb_props[PB_PROP_MENU_MODEL]);
    }
  self->popover = popover;
  pb_show_popover (self, popover);
  notify (self, pb_props[PB_PROP_POPOVER]);
  g_object_thaw_notify (G_OBJECT (self));
}

void
gtk_popover_bin_set_menu_model (GtkPopoverBin *self, GMenuModel *model)
{
  g_return_if_fail (IS_POPOVER_BIN (self));
  g_return_if_fail (model == NULL || G_IS_MENU_MODEL (model));
  if (self->menu_model == model)
    return;
  g_object_freeze_notify (G_OBJECT (self));
  if (self->popover)
    {
      self->popover = NULL;
      notify (self, pb_props[PB_PROP_POPOVER]);
    }
  g_set_object (&self->menu_model, model);
  pb_show_popover (self, model ? gtk_popover_menu_new_from_model (model) : NULL);
  notify (self, pb_props[PB_PROP_MENU_MODEL]);
  g_object_thaw_notify (G_OBJECT (self));
}

void
gtk_popover_bin_set_handle_input (GtkPopoverBin *self, gboolean handle_input)
{
  g_return_if_fail (IS_POPOVER_BIN (self));
  handle_input = !!handle_input;
  if (self->handle_input == handle_input)
    return;
  self->handle_input = handle_input;
  notify (self, pb_props[PB_PROP_HANDLE_INPUT]);
}

GtkWidget *gtk_popover_bin_get_child (GtkPopoverBin *self) { g_return_val_if_fail (IS_POPOVER_BIN (self), NULL); return self->child; }
GtkWidget *gtk_popover_bin_get_popover (GtkPopoverBin *self) { g_return_val_if_fail (IS_POPOVER_BIN (self), NULL); return self->popover; }
GMenuModel *gtk_popover_bin_get_menu_model (GtkPopoverBin *self) { g_return_val_if_fail (IS_POPOVER_BIN (self), NULL); return self->menu_model; }
gboolean gtk_popover_bin_get_handle_input (GtkPopoverBin *self) { g_return_val_if_fail (IS_POPOVER_BIN (self), FALSE); return self->handle_input; }

void
gtk_popover_bin_popup (GtkPopoverBin *self)
{
  g_return_if_fail (IS_POPOVER_BIN (self));
  if (self->shown)
    {
      gtk_popover_set_pointing_to (GTK_POPOVER (self->shown), NULL);
      gtk_popover_popup (GTK_POPOVER (self->shown));
    }
}

void
gtk_popover_bin_popdown (GtkPopoverBin *self)
{
  g_return_if_fail (IS_POPOVER_BIN (self));
  if (self->shown)
    gtk_popover_popdown (GTK_POPOVER (self->shown));
}

static void
pb_set_property (GObject *o, guint id, const GValue *v, GParamSpec *pspec)
{
  GtkPopoverBin *self = POPOVER_BIN (o);
  switch (id)
    {
    case PB_PROP_CHILD: gtk_popover_bin_set_child (self, g_value_get_object (v)); break;
    case PB_PROP_POPOVER: gtk_popover_bin_set_popover (self, g_value_get_object (v)); break;
    case PB_PROP_MENU_MODEL: gtk_popover_bin_set_menu_model (self, g_value_get_object (v)); break;
    case PB_PROP_HANDLE_INPUT: gtk_popover_bin_set_handle_input (self, g_value_get_boolean (v)); break;
    default: G_OBJECT_WARN_INVALID_PROPERTY_ID (o, id, pspec);
    }
}

static void
pb_get_property (GObject *o, guint id, GValue *v, GParamSpec *pspec)
{
  GtkPopoverBin *self = POPOVER_BIN (o);
  switch (id)
    {
    case PB_PROP_CHILD: g_value_set_object (v, self->child); break;
    case PB_PROP_POPOVER: g_value_set_object (v, self->popover); break;
    case PB_PROP_MENU_MODEL: g_value_set_object (v, self->menu_model); break;
    case PB_PROP_HANDLE_INPUT: g_value_set_boolean (v, self->handle_input); break;
    default: G_OBJECT_WARN_INVALID_PROPERTY_ID (o, id, pspec);
    }
}

static void
gtk_popover_bin_class_init (GtkPopoverBinClass *klass)
{
  GObjectClass *oc = G_OBJECT_CLASS (klass);
  oc->dispose = pb_dispose;
  oc->set_property = pb_set_property;
  oc->get_property = pb_get_property;
  klass->measure = pb_measure;
  klass->size_allocate = pb_size_allocate;
  pb_props[PB_PROP_CHILD] = g_param_spec_object ("child", NULL, NULL, GTK_TYPE_WIDGET, PFLAGS);
  pb_props[PB_PROP_POPOVER] = g_param_spec_object ("popover", NULL, NULL, GTK_TYPE_POPOVER, PFLAGS);
  pb_props[PB_PROP_MENU_MODEL] = g_param_spec_object ("menu-model", NULL, NULL, G_TYPE_MENU_MODEL, PFLAGS);
  pb_props[PB_PROP_HANDLE_INPUT] = g_param_spec_boolean ("handle-input", NULL, NULL, FALSE, PFLAGS);
  g_object_class_install_properties (oc, PB_N, pb_props);
  gtk_widget_class_set_css_name (klass, "popoverbin");
}

GtkWidget *
gtk_popover_bin_new (void)
{
  return g_object_new (gtk_popover_bin_get_type (), NULL);
}
