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

/* While a filter model watches its items, it holds each item of its source model with a "notify"
 * handler that filters the model again when the item changes; the source's items-changed keeps
 * the held items in step, and a new source is watched in place of the old one. */
typedef struct
{
  GObject *item;
  gulong id;
} WatchedItem;

typedef struct
{
  GtkFilterListModel *self;
  GListModel *model;
  GArray *items;
  gulong items_changed_id, model_id;
} ItemWatch;

static void
watched_item_notify (GObject *item, GParamSpec *pspec, gpointer self)
{
  GtkFilter *filter = gtk_filter_list_model_get_filter (self);
  if (filter)
    gtk_filter_changed (filter, GTK_FILTER_CHANGE_DIFFERENT);
}

/* Drops the held items that the source removed and holds the ones it added. */
static void
watched_items_changed (GListModel *model, guint position, guint removed, guint added, ItemWatch *watch)
{
  guint i;
  for (i = 0; i < removed; i++)
    {
      WatchedItem *w = &g_array_index (watch->items, WatchedItem, position + i);
      g_signal_handler_disconnect (w->item, w->id);
      g_object_unref (w->item);
    }
  g_array_remove_range (watch->items, position, removed);
  for (i = 0; i < added; i++)
    {
      WatchedItem w;
      w.item = g_list_model_get_item (model, position + i);
      w.id = g_signal_connect (w.item, "notify", G_CALLBACK (watched_item_notify), watch->self);
      g_array_insert_val (watch->items, position + i, w);
    }
}

static void
unwatch_source (ItemWatch *watch)
{
  if (watch->model == NULL)
    return;
  watched_items_changed (watch->model, 0, watch->items->len, 0, watch);
  g_signal_handler_disconnect (watch->model, watch->items_changed_id);
  g_clear_object (&watch->model);
}

static void
watch_source (ItemWatch *watch)
{
  unwatch_source (watch);
  watch->model = gtk_filter_list_model_get_model (watch->self);
  if (watch->model == NULL)
    return;
  g_object_ref (watch->model);
  watch->items_changed_id = g_signal_connect (watch->model, "items-changed", G_CALLBACK (watched_items_changed), watch);
  watched_items_changed (watch->model, 0, 0, g_list_model_get_n_items (watch->model), watch);
}

/* Runs when watching stops or the filter model is finalized (its own handlers are gone then). */
static void
item_watch_free (ItemWatch *watch)
{
  unwatch_source (watch);
  g_array_unref (watch->items);
  g_free (watch);
}

gboolean
gtk_filter_list_model_get_watch_items (GtkFilterListModel *self)
{
  g_return_val_if_fail (GTK_IS_FILTER_LIST_MODEL (self), FALSE);
  return g_object_get_data (G_OBJECT (self), "gtk-watch-items") != NULL;
}

void
gtk_filter_list_model_set_watch_items (GtkFilterListModel *self, gboolean watch_items)
{
  ItemWatch *watch;
  g_return_if_fail (GTK_IS_FILTER_LIST_MODEL (self));
  watch = g_object_get_data (G_OBJECT (self), "gtk-watch-items");
  if (!watch_items == !watch)
    return;
  if (watch)
    {
      g_signal_handler_disconnect (self, watch->model_id);
      g_object_set_data (G_OBJECT (self), "gtk-watch-items", NULL);
      return;
    }
  watch = g_new0 (ItemWatch, 1);
  watch->self = self;
  watch->items = g_array_new (FALSE, FALSE, sizeof (WatchedItem));
  watch->model_id = g_signal_connect_swapped (self, "notify::model", G_CALLBACK (watch_source), watch);
  g_object_set_data_full (G_OBJECT (self), "gtk-watch-items", watch, (GDestroyNotify) item_watch_free);
  watch_source (watch);
}

GtkCollation
gtk_string_sorter_get_collation (GtkStringSorter *self)
{
  g_return_val_if_fail (GTK_IS_STRING_SORTER (self), GTK_COLLATION_UNICODE);
  return get_held (self, "gtk-collation", GTK_COLLATION_UNICODE);
}

/* 4.8's string sorter orders by Unicode collation keys. With another collation held, its class
 * compare (wrapped when this file is loaded) orders by the expression's plain UTF-8 bytes or by
 * file name keys, casefolded when ignoring case, as GTK's later sorter does. (4.8's sort model
 * sorts by the sorter's private sort keys, which know no collation: the stand-in's sort model
 * sorts through the compare instead, see below.) */
static GtkOrdering (*string_sorter_compare) (GtkSorter *, gpointer, gpointer);

static char *
string_sorter_key (GtkStringSorter *self, GtkCollation collation, gpointer item)
{
  GtkExpression *expression = gtk_string_sorter_get_expression (self);
  GValue value = G_VALUE_INIT;
  char *s = NULL, *key;
  if (expression == NULL || !gtk_expression_evaluate (expression, item, &value))
    return NULL;
  if (g_value_get_string (&value) == NULL)
    ;
  else if (gtk_string_sorter_get_ignore_case (self))
    s = g_utf8_casefold (g_value_get_string (&value), -1);
  else
    s = g_value_dup_string (&value);
  g_value_unset (&value);
  if (s == NULL || collation == GTK_COLLATION_NONE)
    return s;
  key = g_utf8_collate_key_for_filename (s, -1);
  g_free (s);
  return key;
}

static GtkOrdering
string_sorter_collated_compare (GtkSorter *sorter, gpointer item1, gpointer item2)
{
  GtkCollation collation = gtk_string_sorter_get_collation (GTK_STRING_SORTER (sorter));
  char *key1, *key2;
  GtkOrdering result;
  if (collation == GTK_COLLATION_UNICODE)
    return string_sorter_compare (sorter, item1, item2);
  key1 = string_sorter_key (GTK_STRING_SORTER (sorter), collation, item1);
  key2 = string_sorter_key (GTK_STRING_SORTER (sorter), collation, item2);
  result = gtk_ordering_from_cmpfunc (g_strcmp0 (key1, key2));
  g_free (key1);
  g_free (key2);
  return result;
}

__attribute__((constructor)) static void
string_sorter_collation_init (void)
{
  GtkSorterClass *klass = g_type_class_ref (GTK_TYPE_STRING_SORTER);
  string_sorter_compare = klass->compare;
  klass->compare = string_sorter_collated_compare;
}

void
gtk_string_sorter_set_collation (GtkStringSorter *self, GtkCollation collation)
{
  g_return_if_fail (GTK_IS_STRING_SORTER (self));
  g_return_if_fail (collation <= GTK_COLLATION_FILENAME);
  if (collation == gtk_string_sorter_get_collation (self))
    return;
  set_held (self, "gtk-collation", collation);
  gtk_sorter_changed (GTK_SORTER (self), GTK_SORTER_CHANGE_DIFFERENT);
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

/* GTK 4.8's sort model is given a custom sorter that compares through the caller's sorter, after
 * the section sorter if there is one (in a multi sorter), and announces their changes: so the
 * compare functions decide the order (4.8's private keys of its string sorter know no collation)
 * and sections come together. The caller's sorter is held as object data: the model's "sorter"
 * property (wrapped when this file is loaded) answers with it, and the stand-in's
 * gtk_sort_list_model_get/set_sorter, found before GTK's by the library, go through that
 * property. */
static GParamSpec *sort_model_sorter;
static void (*sort_model_set_property) (GObject *, guint, const GValue *, GParamSpec *);
static void (*sort_model_get_property) (GObject *, guint, GValue *, GParamSpec *);

static int
sorter_compare_items (gconstpointer item1, gconstpointer item2, gpointer sorter)
{
  return gtk_sorter_compare (sorter, (gpointer) item1, (gpointer) item2);
}

static void
sort_model_set_newer_property (GObject *object, guint prop_id, const GValue *value, GParamSpec *pspec)
{
  GtkSorter *sorter = g_value_get_object (value), *section, *by = NULL;
  GtkMultiSorter *multi;
  GValue sorted_by = G_VALUE_INIT;
  if (pspec != sort_model_sorter)
    {
      sort_model_set_property (object, prop_id, value, pspec);
      return;
    }
  g_object_set_data_full (object, "gtk-sorter", sorter ? g_object_ref (sorter) : NULL, g_object_unref);
  section = g_object_get_data (object, "gtk-section-sorter");
  if (section)
    {
      multi = gtk_multi_sorter_new ();
      gtk_multi_sorter_append (multi, g_object_ref (section));
      if (sorter)
        gtk_multi_sorter_append (multi, g_object_ref (sorter));
      by = GTK_SORTER (multi);
    }
  else if (sorter)
    by = g_object_ref (sorter);
  g_value_init (&sorted_by, GTK_TYPE_SORTER);
  if (by)
    {
      g_value_take_object (&sorted_by, gtk_custom_sorter_new (sorter_compare_items, by, g_object_unref));
      g_signal_connect_object (by, "changed", G_CALLBACK (gtk_sorter_changed), g_value_get_object (&sorted_by), G_CONNECT_SWAPPED);
    }
  sort_model_set_property (object, prop_id, &sorted_by, pspec);
  g_value_unset (&sorted_by);
}

static void
sort_model_get_newer_property (GObject *object, guint prop_id, GValue *value, GParamSpec *pspec)
{
  if (pspec == sort_model_sorter)
    g_value_set_object (value, g_object_get_data (object, "gtk-sorter"));
  else
    sort_model_get_property (object, prop_id, value, pspec);
}

__attribute__((constructor)) static void
sort_model_sorter_init (void)
{
  GObjectClass *klass = g_type_class_ref (GTK_TYPE_SORT_LIST_MODEL);
  sort_model_sorter = g_object_class_find_property (klass, "sorter");
  sort_model_set_property = klass->set_property;
  sort_model_get_property = klass->get_property;
  klass->set_property = sort_model_set_newer_property;
  klass->get_property = sort_model_get_newer_property;
}

GtkSorter *
gtk_sort_list_model_get_sorter (GtkSortListModel *self)
{
  GtkSorter *sorter;
  g_return_val_if_fail (GTK_IS_SORT_LIST_MODEL (self), NULL);
  g_object_get (self, "sorter", &sorter, NULL);
  /* The model (or its held data) keeps a reference; the caller gets none. */
  if (sorter)
    g_object_unref (sorter);
  return sorter;
}

void
gtk_sort_list_model_set_sorter (GtkSortListModel *self, GtkSorter *sorter)
{
  g_return_if_fail (GTK_IS_SORT_LIST_MODEL (self));
  g_return_if_fail (sorter == NULL || GTK_IS_SORTER (sorter));
  g_object_set (self, "sorter", sorter, NULL);
}

GtkSorter *
gtk_sort_list_model_get_section_sorter (GtkSortListModel *self)
{
  g_return_val_if_fail (GTK_IS_SORT_LIST_MODEL (self), NULL);
  return g_object_get_data (G_OBJECT (self), "gtk-section-sorter");
}

/* Sorts again by the new section sorter, then the caller's sorter. */
void
gtk_sort_list_model_set_section_sorter (GtkSortListModel *self, GtkSorter *sorter)
{
  GtkSorter *caller;
  guint n;
  g_return_if_fail (GTK_IS_SORT_LIST_MODEL (self));
  g_return_if_fail (sorter == NULL || GTK_IS_SORTER (sorter));
  if (gtk_sort_list_model_get_section_sorter (self) == sorter)
    return;
  g_object_get (self, "sorter", &caller, NULL);
  g_object_set_data_full (G_OBJECT (self), "gtk-section-sorter", sorter ? g_object_ref (sorter) : NULL, g_object_unref);
  g_object_set (self, "sorter", caller, NULL);
  g_clear_object (&caller);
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

void gtk_section_model_get_section (GListModel *self, guint position, guint *out_start, guint *out_end);

/* A filter model's items are its source's items that pass, in order: walking both side by side
 * gives each item's source position. The item's section is its source section, narrowed to the
 * items that pass. */
static void
filter_model_get_section (GListModel *self, guint position, guint *out_start, guint *out_end)
{
  GListModel *source = gtk_filter_list_model_get_model (GTK_FILTER_LIST_MODEL (self));
  guint n = g_list_model_get_n_items (self), n_source = g_list_model_get_n_items (source);
  guint *at = g_new0 (guint, n), i, j, start, end;
  for (i = 0, j = 0; i < n_source && j < n; i++)
    {
      gpointer a = g_list_model_get_item (source, i), b = g_list_model_get_item (self, j);
      if (a == b)
        at[j++] = i;
      g_object_unref (a);
      g_object_unref (b);
    }
  gtk_section_model_get_section (source, at[position], &start, &end);
  for (i = position; i > 0 && at[i - 1] >= start; i--)
    ;
  for (j = position + 1; j < n && at[j] < end; j++)
    ;
  g_free (at);
  *out_start = i;
  *out_end = j;
}

/* Each model of a flatten model is one section. */
static void
flatten_model_get_section (GListModel *self, guint position, guint *out_start, guint *out_end)
{
  GListModel *models = gtk_flatten_list_model_get_model (GTK_FLATTEN_LIST_MODEL (self));
  guint i, start = 0, size = 0;
  for (i = 0; start + size <= position; i++)
    {
      GListModel *model = g_list_model_get_item (models, i);
      start += size;
      size = g_list_model_get_n_items (model);
      g_object_unref (model);
    }
  *out_start = start;
  *out_end = start + size;
}

/* A sort model with a section sorter has sections made of neighbouring items that the section
 * sorter finds equal; the selection and map models keep their model's positions, so they answer
 * with its sections; the filter and flatten models answer as above; any other model is one
 * section, [0, n_items). */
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
  if (GTK_IS_FILTER_LIST_MODEL (self))
    {
      filter_model_get_section (self, position, out_start, out_end);
      return;
    }
  if (GTK_IS_FLATTEN_LIST_MODEL (self))
    {
      flatten_model_get_section (self, position, out_start, out_end);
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
