/* Stand-in for the GTK functions newer than 4.8, written from the library's callers
 * (the C# files in src/), used only with a GTK older than those functions.
 * Accessibility: the newer GtkAccessible calls answered from GTK 4.8's widget tree and from what
 * the caller set, GtkAccessibleList, GtkAccessibleHyperlink and the range/hypertext interfaces. */
#include "newer.h"

/* GTK 4.8's accessible interface: two slots after the type header. Its platform states are
 * numbered 0, 1, 2 (focusable, focused, active), as in the newer API. */
typedef struct {
  GTypeInterface g_iface;
  GtkATContext *(*get_at_context) (GtkAccessible *self);
  gboolean (*get_platform_state) (GtkAccessible *self, int state48);
} Accessible48Interface;

#define ACCESSIBLE_IFACE(o) ((Accessible48Interface *) g_type_interface_peek (G_OBJECT_GET_CLASS (o), GTK_TYPE_ACCESSIBLE))

/* An accessible set by the caller (parent, next sibling), held without keeping it alive. */
static gpointer
held_get (gpointer self, const char *key)
{
  GWeakRef *ref = g_object_get_data (G_OBJECT (self), key);
  return ref ? g_weak_ref_get (ref) : NULL;
}

static void
weak_free (gpointer data)
{
  g_weak_ref_clear (data);
  g_free (data);
}

static void
held_set (gpointer self, const char *key, gpointer object)
{
  GWeakRef *ref = NULL;
  if (object)
    {
      ref = g_new (GWeakRef, 1);
      g_weak_ref_init (ref, object);
    }
  g_object_set_data_full (G_OBJECT (self), key, ref, ref ? weak_free : NULL);
}

GtkATContext *
gtk_accessible_get_at_context (GtkAccessible *self)
{
  Accessible48Interface *iface;
  GtkATContext *context;
  g_return_val_if_fail (GTK_IS_ACCESSIBLE (self), NULL);
  iface = ACCESSIBLE_IFACE (self);
  context = iface->get_at_context ? iface->get_at_context (self) : NULL;
  return context ? g_object_ref (context) : NULL;
}

gboolean
gtk_accessible_get_platform_state (GtkAccessible *self, GtkAccessiblePlatformState state)
{
  Accessible48Interface *iface;
  g_return_val_if_fail (GTK_IS_ACCESSIBLE (self), FALSE);
  g_return_val_if_fail (state <= GTK_ACCESSIBLE_PLATFORM_STATE_ACTIVE, FALSE);
  iface = ACCESSIBLE_IFACE (self);
  return iface->get_platform_state ? iface->get_platform_state (self, state) : FALSE;
}

GtkAccessible *
gtk_accessible_get_accessible_parent (GtkAccessible *self)
{
  GtkAccessible *parent;
  g_return_val_if_fail (GTK_IS_ACCESSIBLE (self), NULL);
  parent = held_get (self, "gtk-accessible-parent");
  if (parent == NULL && GTK_IS_WIDGET (self) && gtk_widget_get_parent (GTK_WIDGET (self)))
    parent = g_object_ref (GTK_ACCESSIBLE (gtk_widget_get_parent (GTK_WIDGET (self))));
  return parent;
}

GtkAccessible *
gtk_accessible_get_first_accessible_child (GtkAccessible *self)
{
  GtkWidget *child;
  g_return_val_if_fail (GTK_IS_ACCESSIBLE (self), NULL);
  child = GTK_IS_WIDGET (self) ? gtk_widget_get_first_child (GTK_WIDGET (self)) : NULL;
  return child ? g_object_ref (GTK_ACCESSIBLE (child)) : NULL;
}

GtkAccessible *
gtk_accessible_get_next_accessible_sibling (GtkAccessible *self)
{
  GtkAccessible *sibling;
  g_return_val_if_fail (GTK_IS_ACCESSIBLE (self), NULL);
  if (g_object_get_data (G_OBJECT (self), "gtk-accessible-parent"))
    return held_get (self, "gtk-accessible-next-sibling");
  sibling = GTK_IS_WIDGET (self) ? GTK_ACCESSIBLE (gtk_widget_get_next_sibling (GTK_WIDGET (self))) : NULL;
  return sibling ? g_object_ref (sibling) : NULL;
}

/* A widget's bounds are relative to its parent widget (its own, for a toplevel). */
gboolean
gtk_accessible_get_bounds (GtkAccessible *self, int *x, int *y, int *width, int *height)
{
  GtkWidget *widget, *relative;
  graphene_rect_t bounds;

  g_return_val_if_fail (GTK_IS_ACCESSIBLE (self), FALSE);
  g_return_val_if_fail (x && y && width && height, FALSE);
  *x = *y = *width = *height = 0;
  if (!GTK_IS_WIDGET (self))
    return FALSE;
  widget = GTK_WIDGET (self);
  relative = gtk_widget_get_parent (widget) ? gtk_widget_get_parent (widget) : widget;
  if (!gtk_widget_compute_bounds (widget, relative, &bounds))
    return FALSE;
  *x = (int) floorf (bounds.origin.x);
  *y = (int) floorf (bounds.origin.y);
  *width = (int) ceilf (bounds.size.width);
  *height = (int) ceilf (bounds.size.height);
  return TRUE;
}

void
gtk_accessible_set_accessible_parent (GtkAccessible *self, GtkAccessible *parent, GtkAccessible *next_sibling)
{
  gpointer old;
  g_return_if_fail (GTK_IS_ACCESSIBLE (self));
  g_return_if_fail (parent == NULL || GTK_IS_ACCESSIBLE (parent));
  g_return_if_fail (next_sibling == NULL || GTK_IS_ACCESSIBLE (next_sibling));
  if (parent && (old = held_get (self, "gtk-accessible-parent")))
    {
      g_object_unref (old);
      g_critical ("Trying to set the parent of an accessible that already has a parent");
      return;
    }
  held_set (self, "gtk-accessible-parent", parent);
  held_set (self, "gtk-accessible-next-sibling", parent ? next_sibling : NULL);
}

void
gtk_accessible_update_next_accessible_sibling (GtkAccessible *self, GtkAccessible *new_sibling)
{
  g_return_if_fail (GTK_IS_ACCESSIBLE (self));
  g_return_if_fail (new_sibling == NULL || GTK_IS_ACCESSIBLE (new_sibling));
  if (g_object_get_data (G_OBJECT (self), "gtk-accessible-parent") == NULL)
    {
      g_critical ("Failed to update next accessible sibling: no accessible parent set for this accessible");
      return;
    }
  held_set (self, "gtk-accessible-next-sibling", new_sibling);
}

/* GTK 4.8 has no public way to tell its accessibility backend about a platform state change
 * (widgets report their own); the state is checked and nothing else is done. */
void
gtk_accessible_update_platform_state (GtkAccessible *self, GtkAccessiblePlatformState state)
{
  g_return_if_fail (GTK_IS_ACCESSIBLE (self));
  g_return_if_fail (state <= GTK_ACCESSIBLE_PLATFORM_STATE_ACTIVE);
}

/* GTK 4.8 cannot announce: the last message is kept on the accessible. */
void
gtk_accessible_announce (GtkAccessible *self, const char *message, GtkAccessibleAnnouncementPriority priority)
{
  g_return_if_fail (GTK_IS_ACCESSIBLE (self));
  g_return_if_fail (message != NULL);
  g_return_if_fail (priority <= GTK_ACCESSIBLE_ANNOUNCEMENT_PRIORITY_HIGH);
  g_object_set_data_full (G_OBJECT (self), "gtk-accessible-announcement", g_strdup (message), g_free);
}

/* A widget's id is its builder id. */
char *
gtk_accessible_get_accessible_id (GtkAccessible *self)
{
  g_return_val_if_fail (GTK_IS_ACCESSIBLE (self), NULL);
  return GTK_IS_BUILDABLE (self) ? g_strdup (gtk_buildable_get_buildable_id (GTK_BUILDABLE (self))) : NULL;
}

gboolean
gtk_editable_delegate_get_accessible_platform_state (GtkEditable *editable, GtkAccessiblePlatformState state)
{
  GtkEditable *delegate;
  g_return_val_if_fail (GTK_IS_EDITABLE (editable), FALSE);
  delegate = gtk_editable_get_delegate (editable);
  if (delegate == NULL || !GTK_IS_WIDGET (delegate))
    return FALSE;
  switch (state)
    {
    case GTK_ACCESSIBLE_PLATFORM_STATE_FOCUSABLE: return gtk_widget_get_focusable (GTK_WIDGET (delegate));
    case GTK_ACCESSIBLE_PLATFORM_STATE_FOCUSED: return gtk_widget_has_focus (GTK_WIDGET (delegate));
    default: return FALSE;
    }
}

/* 4.8 has no accessible text interface: these check their arguments only. */
void
gtk_accessible_text_update_caret_position (GtkAccessible *self)
{
  g_return_if_fail (GTK_IS_ACCESSIBLE (self));
}

void
gtk_accessible_text_update_selection_bound (GtkAccessible *self)
{
  g_return_if_fail (GTK_IS_ACCESSIBLE (self));
}

void
gtk_accessible_text_update_contents (GtkAccessible *self, int change, unsigned int start, unsigned int end)
{
  g_return_if_fail (GTK_IS_ACCESSIBLE (self));
  g_return_if_fail (change == 0 || change == 1); /* insert, remove */
  g_return_if_fail (start <= end);
}

/* ---- GtkAccessibleList: a boxed list of accessibles ---- */

typedef struct { GList *objects; } GtkAccessibleList;

GtkAccessibleList *
gtk_accessible_list_new_from_list (GList *list)
{
  GtkAccessibleList *self = g_new0 (GtkAccessibleList, 1);
  for (GList *l = list; l; l = l->next)
    g_return_val_if_fail (GTK_IS_ACCESSIBLE (l->data), self);
  self->objects = g_list_copy_deep (list, (GCopyFunc) (void (*) (void)) g_object_ref, NULL);
  return self;
}

GList *
gtk_accessible_list_get_objects (GtkAccessibleList *self)
{
  g_return_val_if_fail (self != NULL, NULL);
  return g_list_copy (self->objects);
}

static GtkAccessibleList *
accessible_list_copy (GtkAccessibleList *self)
{
  return gtk_accessible_list_new_from_list (self->objects);
}

static void
accessible_list_free (GtkAccessibleList *self)
{
  g_list_free_full (self->objects, g_object_unref);
  g_free (self);
}

G_DEFINE_BOXED_TYPE (GtkAccessibleList, gtk_accessible_list, accessible_list_copy, accessible_list_free)

/* ---- The range and hypertext interfaces ---- */

typedef struct {
  GTypeInterface g_iface;
  gboolean (*set_current_value) (gpointer self, double value);
} GtkAccessibleRangeInterface;
typedef struct _GtkAccessibleRange GtkAccessibleRange;

static gboolean range_set_current_value (gpointer self, double value) { return FALSE; }

G_DEFINE_INTERFACE (GtkAccessibleRange, gtk_accessible_range, GTK_TYPE_ACCESSIBLE)

static void
gtk_accessible_range_default_init (GtkAccessibleRangeInterface *iface)
{
  iface->set_current_value = range_set_current_value;
}

typedef struct {
  GTypeInterface g_iface;
  guint (*get_n_links) (gpointer self);
  gpointer (*get_link) (gpointer self, guint index);
  guint (*get_link_at) (gpointer self, guint offset);
} GtkAccessibleHypertextInterface;
typedef struct _GtkAccessibleHypertext GtkAccessibleHypertext;

static guint hypertext_get_n_links (gpointer self) { return 0; }
static gpointer hypertext_get_link (gpointer self, guint index) { return NULL; }
static guint hypertext_get_link_at (gpointer self, guint offset) { return G_MAXUINT; }

G_DEFINE_INTERFACE (GtkAccessibleHypertext, gtk_accessible_hypertext, GTK_TYPE_ACCESSIBLE)

static void
gtk_accessible_hypertext_default_init (GtkAccessibleHypertextInterface *iface)
{
  iface->get_n_links = hypertext_get_n_links;
  iface->get_link = hypertext_get_link;
  iface->get_link_at = hypertext_get_link_at;
}

/* ---- GtkAccessibleHyperlink: a link of a hypertext, an accessible with the link role ---- */

typedef struct { gsize start, length; } GtkAccessibleTextRange;

typedef struct {
  GObject parent;
  guint index;
  char *uri;
  GtkAccessibleTextRange bounds;
  guint states;           /* bit n set: platform state n is on */
  GtkATContext *context;
} GtkAccessibleHyperlink;
typedef GObjectClass GtkAccessibleHyperlinkClass;

static void hyperlink_accessible_init (Accessible48Interface *iface);

G_DEFINE_TYPE_WITH_CODE (GtkAccessibleHyperlink, gtk_accessible_hyperlink, G_TYPE_OBJECT,
                         G_IMPLEMENT_INTERFACE (GTK_TYPE_ACCESSIBLE, hyperlink_accessible_init))
#define HYPERLINK(o) (G_TYPE_CHECK_INSTANCE_CAST ((o), gtk_accessible_hyperlink_get_type (), GtkAccessibleHyperlink))

static GtkATContext *
hyperlink_get_at_context (GtkAccessible *accessible)
{
  GtkAccessibleHyperlink *self = HYPERLINK (accessible);
  if (self->context == NULL && gdk_display_get_default ())
    self->context = gtk_at_context_create (GTK_ACCESSIBLE_ROLE_LINK, accessible, gdk_display_get_default ());
  return self->context;
}

static gboolean
hyperlink_get_platform_state (GtkAccessible *accessible, int state48)
{
  return (HYPERLINK (accessible)->states & (1 << state48)) != 0;
}

static void
hyperlink_accessible_init (Accessible48Interface *iface)
{
  iface->get_at_context = hyperlink_get_at_context;
  iface->get_platform_state = hyperlink_get_platform_state;
}

static void gtk_accessible_hyperlink_init (GtkAccessibleHyperlink *self) { }

static void
hyperlink_dispose (GObject *o)
{
  g_clear_object (&HYPERLINK (o)->context);
  G_OBJECT_CLASS (gtk_accessible_hyperlink_parent_class)->dispose (o);
}

static void
hyperlink_finalize (GObject *o)
{
  g_free (HYPERLINK (o)->uri);
  G_OBJECT_CLASS (gtk_accessible_hyperlink_parent_class)->finalize (o);
}

/* The accessible role of a link is fixed. */
static void
hyperlink_get_property (GObject *o, guint id, GValue *v, GParamSpec *pspec)
{
  if (id == 1)
    g_value_set_enum (v, GTK_ACCESSIBLE_ROLE_LINK);
  else
    G_OBJECT_WARN_INVALID_PROPERTY_ID (o, id, pspec);
}

static void
hyperlink_set_property (GObject *o, guint id, const GValue *v, GParamSpec *pspec)
{
  if (id != 1)
    G_OBJECT_WARN_INVALID_PROPERTY_ID (o, id, pspec);
}

static void
gtk_accessible_hyperlink_class_init (GtkAccessibleHyperlinkClass *klass)
{
  klass->dispose = hyperlink_dispose;
  klass->finalize = hyperlink_finalize;
  klass->get_property = hyperlink_get_property;
  klass->set_property = hyperlink_set_property;
  g_object_class_override_property (klass, 1, "accessible-role");
}

GtkAccessibleHyperlink *
gtk_accessible_hyperlink_new (GtkAccessibleHypertext *parent, guint index, const char *uri, GtkAccessibleTextRange *bounds)
{
  GtkAccessibleHyperlink *self;
  g_return_val_if_fail (G_TYPE_CHECK_INSTANCE_TYPE (parent, gtk_accessible_hypertext_get_type ()), NULL);
  g_return_val_if_fail (uri != NULL && bounds != NULL, NULL);
  self = g_object_new (gtk_accessible_hyperlink_get_type (), NULL);
  self->index = index;
  self->uri = g_strdup (uri);
  self->bounds = *bounds;
  gtk_accessible_set_accessible_parent (GTK_ACCESSIBLE (self), GTK_ACCESSIBLE (parent), NULL);
  return self;
}

void
gtk_accessible_hyperlink_set_platform_state (GtkAccessibleHyperlink *self, GtkAccessiblePlatformState state, gboolean enabled)
{
  g_return_if_fail (G_TYPE_CHECK_INSTANCE_TYPE (self, gtk_accessible_hyperlink_get_type ()));
  g_return_if_fail (state <= GTK_ACCESSIBLE_PLATFORM_STATE_ACTIVE);
  if (enabled)
    self->states |= 1 << state;
  else
    self->states &= ~(1 << state);
  gtk_accessible_update_platform_state (GTK_ACCESSIBLE (self), state);
}
