/* Stand-in for the GTK functions newer than 4.8, written from the library's callers
 * (the C# files in src/), used only with a GTK older than those functions.
 * Dialogs: GtkAlertDialog shown as a GTK 4.8 window, and GtkFileLauncher launching through GIO. */
#include "newer.h"

/* ---- GtkAlertDialog ---- */

typedef struct {
  GObject parent;
  char *message, *detail;
  char **buttons;
  int cancel_button, default_button;
  gboolean modal;
} GtkAlertDialog;
typedef GObjectClass GtkAlertDialogClass;

enum { AD_PROP_0, AD_PROP_MESSAGE, AD_PROP_DETAIL, AD_PROP_BUTTONS, AD_PROP_CANCEL, AD_PROP_DEFAULT, AD_PROP_MODAL, AD_N };
static GParamSpec *ad_props[AD_N];

G_DEFINE_TYPE (GtkAlertDialog, gtk_alert_dialog, G_TYPE_OBJECT)
#define ALERT(o) (G_TYPE_CHECK_INSTANCE_CAST ((o), gtk_alert_dialog_get_type (), GtkAlertDialog))
#define IS_ALERT(o) (G_TYPE_CHECK_INSTANCE_TYPE ((o), gtk_alert_dialog_get_type ()))

static void
gtk_alert_dialog_init (GtkAlertDialog *self)
{
  self->cancel_button = self->default_button = -1;
  self->modal = TRUE;
}

static void
ad_finalize (GObject *o)
{
  GtkAlertDialog *self = ALERT (o);
  g_free (self->message);
  g_free (self->detail);
  g_strfreev (self->buttons);
  G_OBJECT_CLASS (gtk_alert_dialog_parent_class)->finalize (o);
}

static void
ad_set_property (GObject *o, guint id, const GValue *v, GParamSpec *pspec)
{
  GtkAlertDialog *self = ALERT (o);
  switch (id)
    {
    case AD_PROP_MESSAGE: g_free (self->message); self->message = g_value_dup_string (v); break;
    case AD_PROP_DETAIL: g_free (self->detail); self->detail = g_value_dup_string (v); break;
    case AD_PROP_BUTTONS: g_strfreev (self->buttons); self->buttons = g_value_dup_boxed (v); break;
    case AD_PROP_CANCEL: self->cancel_button = g_value_get_int (v); break;
    case AD_PROP_DEFAULT: self->default_button = g_value_get_int (v); break;
    case AD_PROP_MODAL: self->modal = g_value_get_boolean (v); break;
    default: G_OBJECT_WARN_INVALID_PROPERTY_ID (o, id, pspec);
    }
}

static void
ad_get_property (GObject *o, guint id, GValue *v, GParamSpec *pspec)
{
  GtkAlertDialog *self = ALERT (o);
  switch (id)
    {
    case AD_PROP_MESSAGE: g_value_set_string (v, self->message); break;
    case AD_PROP_DETAIL: g_value_set_string (v, self->detail); break;
    case AD_PROP_BUTTONS: g_value_set_boxed (v, self->buttons); break;
    case AD_PROP_CANCEL: g_value_set_int (v, self->cancel_button); break;
    case AD_PROP_DEFAULT: g_value_set_int (v, self->default_button); break;
    case AD_PROP_MODAL: g_value_set_boolean (v, self->modal); break;
    default: G_OBJECT_WARN_INVALID_PROPERTY_ID (o, id, pspec);
    }
}

static void
gtk_alert_dialog_class_init (GtkAlertDialogClass *klass)
{
  GParamFlags f = G_PARAM_READWRITE | G_PARAM_STATIC_STRINGS | G_PARAM_EXPLICIT_NOTIFY;
  klass->finalize = ad_finalize;
  klass->set_property = ad_set_property;
  klass->get_property = ad_get_property;
  ad_props[AD_PROP_MESSAGE] = g_param_spec_string ("message", NULL, NULL, NULL, f);
  ad_props[AD_PROP_DETAIL] = g_param_spec_string ("detail", NULL, NULL, NULL, f);
  ad_props[AD_PROP_BUTTONS] = g_param_spec_boxed ("buttons", NULL, NULL, G_TYPE_STRV, f);
  ad_props[AD_PROP_CANCEL] = g_param_spec_int ("cancel-button", NULL, NULL, -1, G_MAXINT, -1, f);
  ad_props[AD_PROP_DEFAULT] = g_param_spec_int ("default-button", NULL, NULL, -1, G_MAXINT, -1, f);
  ad_props[AD_PROP_MODAL] = g_param_spec_boolean ("modal", NULL, NULL, TRUE, f);
  g_object_class_install_properties (klass, AD_N, ad_props);
}

static void
ad_set (GtkAlertDialog *self, int prop, gboolean changed)
{
  if (changed)
    g_object_notify_by_pspec (G_OBJECT (self), ad_props[prop]);
}

#define AD_STRING(name, field, prop) \
  const char *gtk_alert_dialog_get_##name (GtkAlertDialog *self) \
  { g_return_val_if_fail (IS_ALERT (self), NULL); return self->field; } \
  void gtk_alert_dialog_set_##name (GtkAlertDialog *self, const char *value) \
  { \
    g_return_if_fail (IS_ALERT (self)); \
    if (g_strcmp0 (self->field, value) == 0) return; \
    g_free (self->field); self->field = g_strdup (value); ad_set (self, prop, TRUE); \
  }
#define AD_INT(name, field, prop, type) \
  type gtk_alert_dialog_get_##name (GtkAlertDialog *self) \
  { g_return_val_if_fail (IS_ALERT (self), 0); return self->field; } \
  void gtk_alert_dialog_set_##name (GtkAlertDialog *self, type value) \
  { \
    g_return_if_fail (IS_ALERT (self)); \
    ad_set (self, prop, self->field != value); self->field = value; \
  }

AD_STRING (message, message, AD_PROP_MESSAGE)
AD_STRING (detail, detail, AD_PROP_DETAIL)
AD_INT (cancel_button, cancel_button, AD_PROP_CANCEL, int)
AD_INT (default_button, default_button, AD_PROP_DEFAULT, int)

gboolean
gtk_alert_dialog_get_modal (GtkAlertDialog *self)
{
  g_return_val_if_fail (IS_ALERT (self), FALSE);
  return self->modal;
}

void
gtk_alert_dialog_set_modal (GtkAlertDialog *self, gboolean modal)
{
  g_return_if_fail (IS_ALERT (self));
  modal = !!modal;
  if (self->modal == modal)
    return;
  self->modal = modal;
  ad_set (self, AD_PROP_MODAL, TRUE);
}

const char * const *
gtk_alert_dialog_get_buttons (GtkAlertDialog *self)
{
  g_return_val_if_fail (IS_ALERT (self), NULL);
  return (const char * const *) self->buttons;
}

void
gtk_alert_dialog_set_buttons (GtkAlertDialog *self, const char * const *labels)
{
  g_return_if_fail (IS_ALERT (self));
  g_strfreev (self->buttons);
  self->buttons = g_strdupv ((char **) labels);
  ad_set (self, AD_PROP_BUTTONS, TRUE);
}

/* The window of one choose () or show () call; task is NULL for show (). */
typedef struct {
  GtkAlertDialog *dialog;
  GtkWindow *window;
  GTask *task;
  gulong cancel_id;
  int cancel_return;
} AlertRun;

static void
alert_finish (AlertRun *run, int response, int code)
{
  GtkWindow *window = run->window;
  if (run->task)
    {
      GCancellable *c = g_task_get_cancellable (run->task);
      if (c && run->cancel_id)
        g_signal_handler_disconnect (c, run->cancel_id);
      if (response >= 0)
        g_task_return_int (run->task, response);
      else
        g_task_return_new_error (run->task, NEWER_DIALOG_ERROR, code,
                                 code == NEWER_DIALOG_ERROR_CANCELLED ? "Cancelled by application" : "Dismissed by user");
      g_object_unref (run->task);
    }
  g_object_unref (run->dialog);
  g_free (run);
  gtk_window_destroy (window);
}

static void
alert_clicked (GtkButton *button, AlertRun *run)
{
  alert_finish (run, GPOINTER_TO_INT (g_object_get_data (G_OBJECT (button), "alert-index")), 0);
}

static gboolean
alert_close_request (GtkWindow *window, AlertRun *run)
{
  alert_finish (run, run->cancel_return, NEWER_DIALOG_ERROR_DISMISSED);
  return TRUE;
}

static void
alert_cancelled (GCancellable *c, AlertRun *run)
{
  alert_finish (run, run->cancel_return, NEWER_DIALOG_ERROR_CANCELLED);
}

static AlertRun *
alert_present (GtkAlertDialog *self, GtkWindow *parent, GTask *task)
{
  AlertRun *run = g_new0 (AlertRun, 1);
  GtkWidget *box = gtk_box_new (GTK_ORIENTATION_VERTICAL, 12), *row, *label;
  GtkEventController *shortcuts;
  static const char *close_label[] = { "Close", NULL };
  const char * const *labels = self->buttons && self->buttons[0] ? (const char * const *) self->buttons : close_label;
  int i;

  run->dialog = g_object_ref (self);
  run->task = task;
  /* With no buttons set, the single Close button is index 0 and closing answers 0 too. */
  run->cancel_return = labels == close_label ? 0 : self->cancel_button;
  run->window = GTK_WINDOW (gtk_window_new ());
  gtk_window_set_resizable (run->window, FALSE);
  gtk_window_set_modal (run->window, self->modal);
  if (parent)
    gtk_window_set_transient_for (run->window, parent);
  gtk_widget_add_css_class (GTK_WIDGET (run->window), "message");
  gtk_widget_set_margin_top (box, 18);
  gtk_widget_set_margin_bottom (box, 18);
  gtk_widget_set_margin_start (box, 18);
  gtk_widget_set_margin_end (box, 18);

  label = gtk_label_new (self->message);
  gtk_label_set_wrap (GTK_LABEL (label), TRUE);
  gtk_widget_add_css_class (label, "title-2");
  gtk_box_append (GTK_BOX (box), label);
  if (self->detail)
    {
      label = gtk_label_new (self->detail);
      gtk_label_set_wrap (GTK_LABEL (label), TRUE);
      gtk_box_append (GTK_BOX (box), label);
    }
  row = gtk_box_new (GTK_ORIENTATION_HORIZONTAL, 6);
  gtk_box_set_homogeneous (GTK_BOX (row), TRUE);
  gtk_box_append (GTK_BOX (box), row);
  for (i = 0; labels[i]; i++)
    {
      GtkWidget *button = gtk_button_new_with_mnemonic (labels[i]);
      gtk_widget_set_hexpand (button, TRUE);
      g_object_set_data (G_OBJECT (button), "alert-index", GINT_TO_POINTER (i));
      g_signal_connect (button, "clicked", G_CALLBACK (alert_clicked), run);
      gtk_box_append (GTK_BOX (row), button);
      if (i == self->default_button)
        gtk_window_set_default_widget (run->window, button);
    }
  gtk_window_set_child (run->window, box);
  /* the default button starts with the focus, so Return answers with it */
  if (gtk_window_get_default_widget (run->window))
    gtk_widget_grab_focus (gtk_window_get_default_widget (run->window));
  /* Escape closes the window, which answers as the cancel button */
  shortcuts = gtk_shortcut_controller_new ();
  gtk_shortcut_controller_add_shortcut (GTK_SHORTCUT_CONTROLLER (shortcuts),
                                        gtk_shortcut_new (gtk_keyval_trigger_new (GDK_KEY_Escape, 0), gtk_named_action_new ("window.close")));
  gtk_widget_add_controller (GTK_WIDGET (run->window), shortcuts);
  g_signal_connect (run->window, "close-request", G_CALLBACK (alert_close_request), run);
  gtk_window_present (run->window);
  return run;
}

void
gtk_alert_dialog_choose (GtkAlertDialog *self, GtkWindow *parent, GCancellable *cancellable,
                         GAsyncReadyCallback callback, gpointer user_data)
{
  GTask *task;
  AlertRun *run;

  g_return_if_fail (IS_ALERT (self));
  g_return_if_fail (parent == NULL || GTK_IS_WINDOW (parent));
  g_return_if_fail (cancellable == NULL || G_IS_CANCELLABLE (cancellable));

  task = g_task_new (self, cancellable, callback, user_data);
  g_task_set_source_tag (task, gtk_alert_dialog_choose);
  g_task_set_check_cancellable (task, FALSE);
  run = alert_present (self, parent, task);
  if (cancellable && g_cancellable_is_cancelled (cancellable))
    alert_cancelled (cancellable, run);
  else if (cancellable)
    run->cancel_id = g_signal_connect (cancellable, "cancelled", G_CALLBACK (alert_cancelled), run);
}

int
gtk_alert_dialog_choose_finish (GtkAlertDialog *self, GAsyncResult *result, GError **error)
{
  g_return_val_if_fail (IS_ALERT (self), -1);
  g_return_val_if_fail (g_task_is_valid (result, self), -1);
  return (int) g_task_propagate_int (G_TASK (result), error);
}

void
gtk_alert_dialog_show (GtkAlertDialog *self, GtkWindow *parent)
{
  g_return_if_fail (IS_ALERT (self));
  g_return_if_fail (parent == NULL || GTK_IS_WINDOW (parent));
  alert_present (self, parent, NULL);
}

/* ---- GtkFileLauncher ---- */

typedef struct {
  GObject parent;
  GFile *file;
  gboolean always_ask, writable;
} GtkFileLauncher;
typedef GObjectClass GtkFileLauncherClass;

enum { FL_PROP_0, FL_PROP_FILE, FL_PROP_ALWAYS_ASK, FL_PROP_WRITABLE, FL_N };
static GParamSpec *fl_props[FL_N];

G_DEFINE_TYPE (GtkFileLauncher, gtk_file_launcher, G_TYPE_OBJECT)
#define LAUNCHER(o) (G_TYPE_CHECK_INSTANCE_CAST ((o), gtk_file_launcher_get_type (), GtkFileLauncher))
#define IS_LAUNCHER(o) (G_TYPE_CHECK_INSTANCE_TYPE ((o), gtk_file_launcher_get_type ()))

static void gtk_file_launcher_init (GtkFileLauncher *self) { }

static void
fl_dispose (GObject *o)
{
  g_clear_object (&LAUNCHER (o)->file);
  G_OBJECT_CLASS (gtk_file_launcher_parent_class)->dispose (o);
}

void
gtk_file_launcher_set_file (GtkFileLauncher *self, GFile *file)
{
  g_return_if_fail (IS_LAUNCHER (self));
  g_return_if_fail (file == NULL || G_IS_FILE (file));
  if (g_set_object (&self->file, file))
    g_object_notify_by_pspec (G_OBJECT (self), fl_props[FL_PROP_FILE]);
}

GFile *
gtk_file_launcher_get_file (GtkFileLauncher *self)
{
  g_return_val_if_fail (IS_LAUNCHER (self), NULL);
  return self->file;
}

static void
fl_set_flag (GtkFileLauncher *self, gboolean *field, gboolean value, int prop)
{
  g_return_if_fail (IS_LAUNCHER (self));
  value = !!value;
  if (*field == value)
    return;
  *field = value;
  g_object_notify_by_pspec (G_OBJECT (self), fl_props[prop]);
}

void gtk_file_launcher_set_always_ask (GtkFileLauncher *self, gboolean v) { fl_set_flag (self, &self->always_ask, v, FL_PROP_ALWAYS_ASK); }
void gtk_file_launcher_set_writable (GtkFileLauncher *self, gboolean v) { fl_set_flag (self, &self->writable, v, FL_PROP_WRITABLE); }
gboolean gtk_file_launcher_get_always_ask (GtkFileLauncher *self) { g_return_val_if_fail (IS_LAUNCHER (self), FALSE); return self->always_ask; }
gboolean gtk_file_launcher_get_writable (GtkFileLauncher *self) { g_return_val_if_fail (IS_LAUNCHER (self), FALSE); return self->writable; }

static void
fl_set_property (GObject *o, guint id, const GValue *v, GParamSpec *pspec)
{
  GtkFileLauncher *self = LAUNCHER (o);
  switch (id)
    {
    case FL_PROP_FILE: gtk_file_launcher_set_file (self, g_value_get_object (v)); break;
    case FL_PROP_ALWAYS_ASK: gtk_file_launcher_set_always_ask (self, g_value_get_boolean (v)); break;
    case FL_PROP_WRITABLE: gtk_file_launcher_set_writable (self, g_value_get_boolean (v)); break;
    default: G_OBJECT_WARN_INVALID_PROPERTY_ID (o, id, pspec);
    }
}

static void
fl_get_property (GObject *o, guint id, GValue *v, GParamSpec *pspec)
{
  GtkFileLauncher *self = LAUNCHER (o);
  switch (id)
    {
    case FL_PROP_FILE: g_value_set_object (v, self->file); break;
    case FL_PROP_ALWAYS_ASK: g_value_set_boolean (v, self->always_ask); break;
    case FL_PROP_WRITABLE: g_value_set_boolean (v, self->writable); break;
    default: G_OBJECT_WARN_INVALID_PROPERTY_ID (o, id, pspec);
    }
}

static void
gtk_file_launcher_class_init (GtkFileLauncherClass *klass)
{
  GParamFlags f = G_PARAM_READWRITE | G_PARAM_STATIC_STRINGS | G_PARAM_EXPLICIT_NOTIFY;
  klass->dispose = fl_dispose;
  klass->set_property = fl_set_property;
  klass->get_property = fl_get_property;
  fl_props[FL_PROP_FILE] = g_param_spec_object ("file", NULL, NULL, G_TYPE_FILE, f);
  fl_props[FL_PROP_ALWAYS_ASK] = g_param_spec_boolean ("always-ask", NULL, NULL, FALSE, f);
  fl_props[FL_PROP_WRITABLE] = g_param_spec_boolean ("writable", NULL, NULL, FALSE, f);
  g_object_class_install_properties (klass, FL_N, fl_props);
}

GtkFileLauncher *
gtk_file_launcher_new (GFile *file)
{
  return g_object_new (gtk_file_launcher_get_type (), "file", file, NULL);
}

static void
fl_launched (GObject *source, GAsyncResult *result, gpointer data)
{
  GTask *task = data;
  GError *error = NULL;
  if (g_app_info_launch_default_for_uri_finish (result, &error))
    g_task_return_boolean (task, TRUE);
  else
    g_task_return_error (task, error);
  g_object_unref (task);
}

static void
fl_launch_uri (GtkFileLauncher *self, GFile *file, GtkWindow *parent, GCancellable *cancellable,
               GAsyncReadyCallback callback, gpointer user_data, gpointer tag)
{
  GTask *task = g_task_new (self, cancellable, callback, user_data);
  GdkDisplay *display = parent ? gtk_widget_get_display (GTK_WIDGET (parent)) : gdk_display_get_default ();
  GAppLaunchContext *context = display ? G_APP_LAUNCH_CONTEXT (gdk_display_get_app_launch_context (display)) : NULL;
  char *uri;

  g_task_set_source_tag (task, tag);
  if (file == NULL)
    {
      g_task_return_new_error (task, NEWER_DIALOG_ERROR, NEWER_DIALOG_ERROR_FAILED, "No file to launch");
      g_object_unref (task);
      g_clear_object (&context);
      return;
    }
  uri = g_file_get_uri (file);
  g_app_info_launch_default_for_uri_async (uri, context, cancellable, fl_launched, task);
  g_free (uri);
  g_clear_object (&context);
}

void
gtk_file_launcher_launch (GtkFileLauncher *self, GtkWindow *parent, GCancellable *cancellable,
                          GAsyncReadyCallback callback, gpointer user_data)
{
  g_return_if_fail (IS_LAUNCHER (self));
  fl_launch_uri (self, self->file, parent, cancellable, callback, user_data, gtk_file_launcher_launch);
}

void
gtk_file_launcher_open_containing_folder (GtkFileLauncher *self, GtkWindow *parent, GCancellable *cancellable,
                                          GAsyncReadyCallback callback, gpointer user_data)
{
  GFile *folder;
  g_return_if_fail (IS_LAUNCHER (self));
  folder = self->file ? g_file_get_parent (self->file) : NULL;
  fl_launch_uri (self, folder, parent, cancellable, callback, user_data, gtk_file_launcher_open_containing_folder);
  g_clear_object (&folder);
}

gboolean
gtk_file_launcher_launch_finish (GtkFileLauncher *self, GAsyncResult *result, GError **error)
{
  g_return_val_if_fail (IS_LAUNCHER (self), FALSE);
  g_return_val_if_fail (g_task_is_valid (result, self), FALSE);
  return g_task_propagate_boolean (G_TASK (result), error);
}

gboolean
gtk_file_launcher_open_containing_folder_finish (GtkFileLauncher *self, GAsyncResult *result, GError **error)
{
  return gtk_file_launcher_launch_finish (self, result, error);
}
