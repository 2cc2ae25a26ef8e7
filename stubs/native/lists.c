/* Stand-in for the GTK functions newer than 4.8, written from the library's callers
 * (the C# files in src/), used only with a GTK older than those functions.
 * List models, sections, and the newer properties of 4.8's list, gesture and picture widgets
 * (kept on the object as data where 4.8 has no field for them). */
#include "newer.h"

typedef enum { GTK_LIST_SCROLL_NONE = 0, GTK_LIST_SCROLL_FOCUS = 1 << 0, GTK_LIST_SCROLL_SELECT = 1 << 1 } GtkListScrollFlags;
typedef enum { GTK_COLLATION_NONE, GTK_COLLATION_UNICODE, GTK_COLLATION_FILENAME } GtkCollation;
typedef enum { GTK_LIST_TAB_ALL, GTK_LIST_TAB_ITEM, GTK_LIST_TAB_CELL } GtkListTabBehavior;

/* An int held as object data; the default answers while nothing was set. */
static int
get_held (gpointer object, const char *key, int fallback)
{
  gpointer v = g_object_get_data (G_OBJECT (object), key);
  return v ? GPOINTER_TO_INT (v) - 1 : fallback;
}

static void
set_held (gpointer object, const char *key, int value)
{
  g_object_set_data (G_OBJECT (object), key, GINT_TO_POINTER (value + 1));
}

guint
gtk_string_list_find (GtkStringList *self, const char *string)
{
  guint i, n;
  g_return_val_if_fail (GTK_IS_STRING_LIST (self), G_MAXUINT);
  g_return_val_if_fail (string != NULL, G_MAXUINT);
  n = g_list_model_get_n_items (G_LIST_MODEL (self));
  for (i = 0; i < n; i++)
    if (g_strcmp0 (gtk_string_list_get_string (self, i), string) == 0)
      return i;
  return G_MAXUINT;
}

gboolean
gtk_filter_list_model_get_watch_items (GtkFilterListModel *self)
{
  g_return_val_if_fail (GTK_IS_FILTER_LIST_MODEL (self), FALSE);
  return get_held (self, "gtk-watch-items", FALSE);
}

void
gtk_filter_list_model_set_watch_items (GtkFilterListModel *self, gboolean watch_items)
{
  g_return_if_fail (GTK_IS_FILTER_LIST_MODEL (self));
  set_held (self, "gtk-watch-items", !!watch_items);
}

GtkCollation
gtk_string_sorter_get_collation (GtkStringSorter *self)
{
  g_return_val_if_fail (GTK_IS_STRING_SORTER (self), GTK_COLLATION_UNICODE);
  return get_held (self, "gtk-collation", GTK_COLLATION_UNICODE);
}

void
gtk_string_sorter_set_collation (GtkStringSorter *self, GtkCollation collation)
{
  g_return_if_fail (GTK_IS_STRING_SORTER (self));
  g_return_if_fail (collation <= GTK_COLLATION_FILENAME);
  set_held (self, "gtk-collation", collation);
}

gboolean
gtk_gesture_stylus_get_stylus_only (GtkGestureStylus *self)
{
  g_return_val_if_fail (GTK_IS_GESTURE_STYLUS (self), TRUE);
  return get_held (self, "gtk-stylus-only", TRUE);
}

void
gtk_gesture_stylus_set_stylus_only (GtkGestureStylus *self, gboolean stylus_only)
{
  g_return_if_fail (GTK_IS_GESTURE_STYLUS (self));
  set_held (self, "gtk-stylus-only", !!stylus_only);
}

GtkListTabBehavior
gtk_grid_view_get_tab_behavior (GtkGridView *self)
{
  g_return_val_if_fail (GTK_IS_GRID_VIEW (self), GTK_LIST_TAB_ALL);
  return get_held (self, "gtk-tab-behavior", GTK_LIST_TAB_ALL);
}

/* Tab and Shift+Tab in a grid whose tab behavior is not "all": the focus moves within the focused
 * item, else out of the grid (4.8 moves it on to the neighbouring item). With the grid unable to
 * take focus, the window moves it past the grid; when nothing else takes it, it comes back to
 * the item, as the window's focus chain wraps round. */
static gboolean
grid_view_tab (GtkEventControllerKey *keys, guint keyval, guint keycode, GdkModifierType state, GtkGridView *self)
{
  GtkDirectionType dir = state & GDK_SHIFT_MASK ? GTK_DIR_TAB_BACKWARD : GTK_DIR_TAB_FORWARD;
  GtkWidget *item = gtk_widget_get_focus_child (GTK_WIDGET (self));
  GtkWidget *root = GTK_WIDGET (gtk_widget_get_root (GTK_WIDGET (self)));
  gboolean moved;

  if ((keyval != GDK_KEY_Tab && keyval != GDK_KEY_ISO_Left_Tab) || item == NULL
      || gtk_grid_view_get_tab_behavior (self) == GTK_LIST_TAB_ALL)
    return FALSE;
  if (gtk_widget_child_focus (item, dir))
    return TRUE;
  gtk_widget_set_can_focus (GTK_WIDGET (self), FALSE);
  moved = gtk_widget_child_focus (root, dir);
  gtk_widget_set_can_focus (GTK_WIDGET (self), TRUE);
  if (!moved)
    gtk_widget_child_focus (root, dir);
  return TRUE;
}

void
gtk_grid_view_set_tab_behavior (GtkGridView *self, GtkListTabBehavior tab_behavior)
{
  GtkEventController *keys;
  g_return_if_fail (GTK_IS_GRID_VIEW (self));
  g_return_if_fail (tab_behavior <= GTK_LIST_TAB_CELL);
  if (get_held (self, "gtk-tab-behavior", -1) == -1)
    {
      keys = gtk_event_controller_key_new ();
      gtk_event_controller_set_propagation_phase (keys, GTK_PHASE_CAPTURE);
      g_signal_connect (keys, "key-pressed", G_CALLBACK (grid_view_tab), self);
      gtk_widget_add_controller (GTK_WIDGET (self), keys);
    }
  set_held (self, "gtk-tab-behavior", tab_behavior);
}

/* Runs with args the action of the list's class binding of keyval with Control, one that moves
 * the focus without selecting: 4.8 has no other call that focuses the item at a position. */
static void
run_list_binding (GtkWidget *list, guint keyval, GVariant *args)
{
  GListModel *controllers = gtk_widget_observe_controllers (list);
  GtkShortcutTrigger *trigger = gtk_keyval_trigger_new (keyval, GDK_CONTROL_MASK);
  GtkShortcutAction *action = NULL;
  guint i, j;

  for (i = 0; action == NULL && i < g_list_model_get_n_items (controllers); i++)
    {
      GtkEventController *controller = g_list_model_get_item (controllers, i);
      if (g_strcmp0 (gtk_event_controller_get_name (controller), "gtk-widget-class-shortcuts") == 0)
        for (j = 0; action == NULL && j < g_list_model_get_n_items (G_LIST_MODEL (controller)); j++)
          {
            GtkShortcut *shortcut = g_list_model_get_item (G_LIST_MODEL (controller), j);
            if (gtk_shortcut_trigger_equal (gtk_shortcut_get_trigger (shortcut), trigger))
              action = gtk_shortcut_get_action (shortcut);
            g_object_unref (shortcut);
          }
      g_object_unref (controller);
    }
  g_variant_ref_sink (args);
  if (action)
    gtk_shortcut_action_activate (action, 0, list, args);
  g_variant_unref (args);
  g_object_unref (trigger);
  g_object_unref (controllers);
}

/* scroll (a GtkScrollInfo, which 4.8 lacks) is not read. The focus goes to the first item
 * (Control+Home), then pos items on across the rows (Control+Right moved by pos). */
void
gtk_grid_view_scroll_to (GtkGridView *self, guint pos, GtkListScrollFlags flags, gpointer scroll)
{
  GtkSelectionModel *model;
  GtkOrientation across;
  int steps = pos;
  g_return_if_fail (GTK_IS_GRID_VIEW (self));
  model = gtk_grid_view_get_model (self);
  if (model == NULL)
    return;
  g_return_if_fail (pos < g_list_model_get_n_items (G_LIST_MODEL (model)));
  gtk_widget_activate_action (GTK_WIDGET (self), "list.scroll-to-item", "u", pos);
  if (flags & GTK_LIST_SCROLL_SELECT)
    gtk_selection_model_select_item (model, pos, TRUE);
  if (!(flags & GTK_LIST_SCROLL_FOCUS))
    return;
  /* across the rows is the other orientation than the grid's, leftwards in a right-to-left grid */
  across = 1 - gtk_orientable_get_orientation (GTK_ORIENTABLE (self));
  if (across == GTK_ORIENTATION_HORIZONTAL && gtk_widget_get_direction (GTK_WIDGET (self)) == GTK_TEXT_DIR_RTL)
    steps = -steps;
  run_list_binding (GTK_WIDGET (self), GDK_KEY_Home, g_variant_new ("(bbb)", FALSE, FALSE, FALSE));
  run_list_binding (GTK_WIDGET (self), GDK_KEY_Right, g_variant_new ("(ubbbi)", across, FALSE, FALSE, FALSE, steps));
}

gboolean
gtk_picture_get_isolate_contents (GtkPicture *self)
{
  g_return_val_if_fail (GTK_IS_PICTURE (self), TRUE);
  return get_held (self, "gtk-isolate-contents", TRUE);
}

void
gtk_picture_set_isolate_contents (GtkPicture *self, gboolean isolate_contents)
{
  g_return_if_fail (GTK_IS_PICTURE (self));
  set_held (self, "gtk-isolate-contents", !!isolate_contents);
  gtk_widget_queue_draw (GTK_WIDGET (self));
}

/* GTK 4.14 gave GtkStringList the "item-type" and "n-items" properties that 4.8's other list
 * models have already; here they are added to its class when this file is loaded, read from the
 * list itself. */
enum { STRING_LIST_PROP_ITEM_TYPE = 1000, STRING_LIST_PROP_N_ITEMS };

static void (*string_list_get_property) (GObject *, guint, GValue *, GParamSpec *);

static void
string_list_get_newer_property (GObject *object, guint prop_id, GValue *value, GParamSpec *pspec)
{
  if (prop_id == STRING_LIST_PROP_ITEM_TYPE)
    g_value_set_gtype (value, g_list_model_get_item_type (G_LIST_MODEL (object)));
  else if (prop_id == STRING_LIST_PROP_N_ITEMS)
    g_value_set_uint (value, g_list_model_get_n_items (G_LIST_MODEL (object)));
  else if (string_list_get_property)
    string_list_get_property (object, prop_id, value, pspec);
  else
    G_OBJECT_WARN_INVALID_PROPERTY_ID (object, prop_id, pspec);
}

__attribute__((constructor)) static void
string_list_properties_init (void)
{
  GObjectClass *klass = g_type_class_ref (GTK_TYPE_STRING_LIST);
  if (g_object_class_find_property (klass, "n-items") != NULL)
    return;
  string_list_get_property = klass->get_property;
  klass->get_property = string_list_get_newer_property;
  g_object_class_install_property (klass, STRING_LIST_PROP_ITEM_TYPE,
      g_param_spec_gtype ("item-type", NULL, NULL, G_TYPE_OBJECT, G_PARAM_READABLE | G_PARAM_STATIC_STRINGS));
  g_object_class_install_property (klass, STRING_LIST_PROP_N_ITEMS,
      g_param_spec_uint ("n-items", NULL, NULL, 0, G_MAXUINT, 0, G_PARAM_READABLE | G_PARAM_STATIC_STRINGS));
}

/* ---- Sections ---- */

/* GTK declares "sections-changed" on its section model interface, which 4.8 lacks: the models
 * that the library gives sections get the signal on their own type when this file is loaded. */
__attribute__((constructor)) static void
sections_signal_init (void)
{
  GType types[] = { GTK_TYPE_SORT_LIST_MODEL, GTK_TYPE_MAP_LIST_MODEL, GTK_TYPE_FILTER_LIST_MODEL,
                    GTK_TYPE_FLATTEN_LIST_MODEL, GTK_TYPE_NO_SELECTION, GTK_TYPE_SINGLE_SELECTION,
                    GTK_TYPE_MULTI_SELECTION };
  for (guint i = 0; i < G_N_ELEMENTS (types); i++)
    if (g_signal_lookup ("sections-changed", types[i]) == 0)
      g_signal_new ("sections-changed", types[i], G_SIGNAL_RUN_LAST, 0, NULL, NULL, NULL,
                    G_TYPE_NONE, 2, G_TYPE_UINT, G_TYPE_UINT);
}

void
gtk_section_model_sections_changed (GListModel *self, guint position, guint n_items)
{
  guint id;
  g_return_if_fail (G_IS_LIST_MODEL (self));
  g_return_if_fail (n_items > 0);
  g_return_if_fail (position + n_items <= g_list_model_get_n_items (self));
  id = g_signal_lookup ("sections-changed", G_OBJECT_TYPE (self));
  if (id)
    g_signal_emit (self, id, 0, position, n_items);
}

GtkSorter *
gtk_sort_list_model_get_section_sorter (GtkSortListModel *self)
{
  g_return_val_if_fail (GTK_IS_SORT_LIST_MODEL (self), NULL);
  return g_object_get_data (G_OBJECT (self), "gtk-section-sorter");
}

void
gtk_sort_list_model_set_section_sorter (GtkSortListModel *self, GtkSorter *sorter)
{
  guint n;
  g_return_if_fail (GTK_IS_SORT_LIST_MODEL (self));
  g_return_if_fail (sorter == NULL || GTK_IS_SORTER (sorter));
  if (gtk_sort_list_model_get_section_sorter (self) == sorter)
    return;
  g_object_set_data_full (G_OBJECT (self), "gtk-section-sorter", sorter ? g_object_ref (sorter) : NULL, g_object_unref);
  n = g_list_model_get_n_items (G_LIST_MODEL (self));
  if (n > 0)
    gtk_section_model_sections_changed (G_LIST_MODEL (self), 0, n);
}

static gboolean
same_section (GListModel *model, GtkSorter *sorter, guint a, guint b)
{
  gpointer x = g_list_model_get_item (model, a), y = g_list_model_get_item (model, b);
  gboolean same = gtk_sorter_compare (sorter, x, y) == GTK_ORDERING_EQUAL;
  g_object_unref (x);
  g_object_unref (y);
  return same;
}

/* A sort model with a section sorter has sections made of neighbouring items that the section
 * sorter finds equal; the selection and map models keep their model's positions, so they answer
 * with its sections; any other model is one section, [0, n_items). */
void
gtk_section_model_get_section (GListModel *self, guint position, guint *out_start, guint *out_end)
{
  guint n, start, end;
  GtkSorter *sorter = NULL;
  GListModel *inner = NULL;

  g_return_if_fail (G_IS_LIST_MODEL (self));
  g_return_if_fail (out_start != NULL && out_end != NULL);
  n = g_list_model_get_n_items (self);
  if (position >= n)
    {
      *out_start = n;
      *out_end = G_MAXUINT;
      return;
    }
  if (GTK_IS_MAP_LIST_MODEL (self) || GTK_IS_NO_SELECTION (self) || GTK_IS_SINGLE_SELECTION (self) || GTK_IS_MULTI_SELECTION (self))
    g_object_get (self, "model", &inner, NULL);
  if (inner)
    {
      gtk_section_model_get_section (inner, position, out_start, out_end);
      g_object_unref (inner);
      return;
    }
  if (GTK_IS_SORT_LIST_MODEL (self))
    sorter = gtk_sort_list_model_get_section_sorter (GTK_SORT_LIST_MODEL (self));
  if (sorter == NULL)
    {
      *out_start = 0;
      *out_end = n;
      return;
    }
  for (start = position; start > 0 && same_section (self, sorter, start - 1, position); start--)
    ;
  for (end = position + 1; end < n && same_section (self, sorter, end, position); end++)
    ;
  *out_start = start;
  *out_end = end;
}
