/* Stand-in for the GTK functions newer than 4.8, written from the library's callers
 * (the C# files in src/), used only with a GTK older than those functions.
 * GtkSvg: a paintable holding an SVG document, drawn through gdk-pixbuf's SVG loader; the size and
 * scale properties of 4.8's icon paintable. */
#include "newer.h"

G_DEFINE_QUARK (gtk-svg-error-quark, gtk_svg_error)

#define DEFAULT_FEATURES (GTK_SVG_ANIMATIONS | GTK_SVG_SYSTEM_RESOURCES | GTK_SVG_EXTERNAL_RESOURCES | GTK_SVG_EXTENSIONS)

typedef struct {
  GObject parent;
  GBytes *bytes;          /* the document; NULL when none is loaded */
  char *resource;         /* the resource it was loaded from, or NULL */
  double width, height;   /* intrinsic size, 0 when the document gives none */
  char **state_names;     /* never NULL */
  guint state;
  double weight;
  GtkSvgFeatures features;
  gboolean playing;
  GdkFrameClock *clock;
  GdkTexture *texture;    /* the last rendering */
} GtkSvg;
typedef GObjectClass GtkSvgClass;

enum { SVG_PROP_0, SVG_PROP_STATE, SVG_PROP_WEIGHT, SVG_PROP_FEATURES, SVG_PROP_PLAYING, SVG_PROP_RESOURCE, SVG_N };
static GParamSpec *svg_props[SVG_N];
static guint svg_error_signal;

static void svg_paintable_init (GdkPaintableInterface *iface);
static void svg_symbolic_init (GtkSymbolicPaintableInterface *iface);
void gtk_svg_load_from_resource (GtkSvg *self, const char *path);

G_DEFINE_TYPE_WITH_CODE (GtkSvg, gtk_svg, G_TYPE_OBJECT,
                         G_IMPLEMENT_INTERFACE (GDK_TYPE_PAINTABLE, svg_paintable_init)
                         G_IMPLEMENT_INTERFACE (GTK_TYPE_SYMBOLIC_PAINTABLE, svg_symbolic_init))
#define SVG(o) (G_TYPE_CHECK_INSTANCE_CAST ((o), gtk_svg_get_type (), GtkSvg))
#define IS_SVG(o) (G_TYPE_CHECK_INSTANCE_TYPE ((o), gtk_svg_get_type ()))

/* An absolute SVG length in pixels; 0 for a missing, relative or unknown one. */
static double
svg_length (const char *s)
{
  static const struct { const char *unit; double px; } units[] = {
    { "", 1 }, { "px", 1 }, { "pt", 96.0 / 72 }, { "pc", 16 }, { "in", 96 }, { "cm", 96 / 2.54 }, { "mm", 96 / 25.4 },
  };
  char *end;
  double v;
  if (s == NULL)
    return 0;
  v = g_ascii_strtod (s, &end);
  if (end == s || v <= 0)
    return 0;
  while (*end == ' ')
    end++;
  for (guint i = 0; i < G_N_ELEMENTS (units); i++)
    if (strcmp (end, units[i].unit) == 0)
      return v * units[i].px;
  return 0;
}

/* Reads the root element's width, height, viewBox and state names, then stops the parse. */
static void
svg_root_start (GMarkupParseContext *ctx, const char *name, const char **names, const char **values,
                gpointer data, GError **error)
{
  GtkSvg *self = data;
  const char *view_box = NULL;
  for (int i = 0; names[i]; i++)
    {
      if (strcmp (names[i], "width") == 0)
        self->width = svg_length (values[i]);
      else if (strcmp (names[i], "height") == 0)
        self->height = svg_length (values[i]);
      else if (strcmp (names[i], "viewBox") == 0)
        view_box = values[i];
      else if (strcmp (names[i], "gpa:state-names") == 0)
        {
          int k = 0;
          g_strfreev (self->state_names);
          self->state_names = g_strsplit_set (values[i], " \t\n,", -1);
          /* drop the empty pieces left by leading, trailing or repeated separators */
          for (int j = 0; self->state_names[j]; j++)
            if (*self->state_names[j])
              self->state_names[k++] = self->state_names[j];
            else
              g_free (self->state_names[j]);
          self->state_names[k] = NULL;
        }
    }
  if (view_box && (self->width == 0 || self->height == 0))
    {
      double v[4];
      if (sscanf (view_box, "%lf%*[ ,]%lf%*[ ,]%lf%*[ ,]%lf", &v[0], &v[1], &v[2], &v[3]) == 4 && v[2] > 0 && v[3] > 0)
        {
          if (self->width == 0)
            self->width = self->height > 0 ? self->height * v[2] / v[3] : v[2];
          if (self->height == 0)
            self->height = self->width * v[3] / v[2];
        }
    }
  g_set_error_literal (error, G_MARKUP_ERROR, G_MARKUP_ERROR_INVALID_CONTENT, "root read");
}

static void
svg_set_size (GdkPixbufLoader *loader, int width, int height, int *size)
{
  if (size[0] > 0 && size[1] > 0)
    gdk_pixbuf_loader_set_size (loader, size[0], size[1]);
}

/* Renders the document at width x height (its own size for 0 x 0). */
static GdkTexture *
svg_render (GBytes *bytes, int width, int height, GError **error)
{
  GdkPixbufLoader *loader = gdk_pixbuf_loader_new_with_type ("svg", error);
  int size[2] = { width, height };
  GdkTexture *texture = NULL;
  gboolean ok;

  if (loader == NULL)
    return NULL;
  g_signal_connect (loader, "size-prepared", G_CALLBACK (svg_set_size), size);
  ok = gdk_pixbuf_loader_write_bytes (loader, bytes, error);
  ok = gdk_pixbuf_loader_close (loader, ok ? error : NULL) && ok;
  if (ok && gdk_pixbuf_loader_get_pixbuf (loader))
    texture = gdk_texture_new_for_pixbuf (gdk_pixbuf_loader_get_pixbuf (loader));
  else if (ok)
    g_set_error_literal (error, gtk_svg_error_quark (), GTK_SVG_ERROR_FAILED_RENDERING, "The document gave no image");
  g_object_unref (loader);
  return texture;
}

static void
svg_emit_error (GtkSvg *self, GError *error)
{
  g_signal_emit (self, svg_error_signal, 0, error);
  g_error_free (error);
}

static void
svg_load (GtkSvg *self, GBytes *bytes)
{
  GMarkupParser parser = { svg_root_start, NULL, NULL, NULL, NULL };
  GMarkupParseContext *ctx;
  GError *error = NULL;

  g_clear_pointer (&self->bytes, g_bytes_unref);
  g_clear_pointer (&self->resource, g_free);
  g_clear_object (&self->texture);
  g_strfreev (self->state_names);
  self->state_names = g_new0 (char *, 1);
  self->width = self->height = 0;
  if (bytes)
    {
      gsize size;
      const char *data = g_bytes_get_data (bytes, &size);
      self->bytes = g_bytes_ref (bytes);
      ctx = g_markup_parse_context_new (&parser, 0, self, NULL);
      g_markup_parse_context_parse (ctx, data, size, NULL);
      g_markup_parse_context_free (ctx);
      self->texture = svg_render (bytes, 0, 0, &error);
      if (self->texture == NULL)
        {
          if (error->domain != gtk_svg_error_quark ())
            {
              GError *e = g_error_new (gtk_svg_error_quark (), GTK_SVG_ERROR_INVALID_SYNTAX, "%s", error->message);
              g_error_free (error);
              error = e;
            }
          svg_emit_error (self, error);
        }
      else if (self->width == 0 || self->height == 0)
        {
          self->width = gdk_texture_get_width (self->texture);
          self->height = gdk_texture_get_height (self->texture);
        }
    }
  gdk_paintable_invalidate_size (GDK_PAINTABLE (self));
  gdk_paintable_invalidate_contents (GDK_PAINTABLE (self));
}

static void
svg_snapshot (GdkPaintable *paintable, GdkSnapshot *snapshot, double width, double height)
{
  GtkSvg *self = SVG (paintable);
  int w = (int) MIN (ceil (width), 8192), h = (int) MIN (ceil (height), 8192);

  if (self->bytes == NULL || w <= 0 || h <= 0)
    return;
  if (self->texture == NULL || gdk_texture_get_width (self->texture) != w || gdk_texture_get_height (self->texture) != h)
    {
      GdkTexture *texture = svg_render (self->bytes, w, h, NULL);
      if (texture == NULL)
        return;
      g_set_object (&self->texture, texture);
      g_object_unref (texture);
    }
  gtk_snapshot_append_texture (GTK_SNAPSHOT (snapshot), self->texture, &GRAPHENE_RECT_INIT (0, 0, width, height));
}

/* With the traditional-symbolic feature the image is recoloured with the foreground color (its
 * alpha kept), as 4.8 does for symbolic icons; otherwise it is drawn as it is. */
static void
svg_snapshot_symbolic (GtkSymbolicPaintable *paintable, GdkSnapshot *snapshot, double width, double height,
                       const GdkRGBA *colors, gsize n_colors)
{
  GtkSvg *self = SVG (paintable);
  graphene_matrix_t matrix;
  graphene_vec4_t offset;

  if (n_colors == 0 || !(self->features & GTK_SVG_TRADITIONAL_SYMBOLIC))
    {
      svg_snapshot (GDK_PAINTABLE (self), snapshot, width, height);
      return;
    }
  graphene_matrix_init_from_float (&matrix, (float[16]) { 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, colors[0].alpha });
  graphene_vec4_init (&offset, colors[0].red, colors[0].green, colors[0].blue, 0);
  gtk_snapshot_push_color_matrix (GTK_SNAPSHOT (snapshot), &matrix, &offset);
  svg_snapshot (GDK_PAINTABLE (self), snapshot, width, height);
  gtk_snapshot_pop (GTK_SNAPSHOT (snapshot));
}

static int svg_intrinsic_width (GdkPaintable *p) { return (int) ceil (SVG (p)->width); }
static int svg_intrinsic_height (GdkPaintable *p) { return (int) ceil (SVG (p)->height); }

static GdkPaintable *
svg_current_image (GdkPaintable *paintable)
{
  GtkSvg *self = SVG (paintable);
  GtkSnapshot *snapshot = gtk_snapshot_new ();
  GdkPaintable *image;
  svg_snapshot (paintable, snapshot, self->width, self->height);
  image = gtk_snapshot_free_to_paintable (snapshot, &GRAPHENE_SIZE_INIT (self->width, self->height));
  return image ? image : gdk_paintable_new_empty (svg_intrinsic_width (paintable), svg_intrinsic_height (paintable));
}

static void
svg_paintable_init (GdkPaintableInterface *iface)
{
  iface->snapshot = svg_snapshot;
  iface->get_intrinsic_width = svg_intrinsic_width;
  iface->get_intrinsic_height = svg_intrinsic_height;
  iface->get_current_image = svg_current_image;
}

static void
svg_symbolic_init (GtkSymbolicPaintableInterface *iface)
{
  iface->snapshot_symbolic = svg_snapshot_symbolic;
}

static void
gtk_svg_init (GtkSvg *self)
{
  self->state_names = g_new0 (char *, 1);
  self->weight = -1;
  self->features = DEFAULT_FEATURES;
}

static void
svg_dispose (GObject *o)
{
  GtkSvg *self = SVG (o);
  g_clear_object (&self->clock);
  g_clear_object (&self->texture);
  G_OBJECT_CLASS (gtk_svg_parent_class)->dispose (o);
}

static void
svg_finalize (GObject *o)
{
  GtkSvg *self = SVG (o);
  g_clear_pointer (&self->bytes, g_bytes_unref);
  g_free (self->resource);
  g_strfreev (self->state_names);
  G_OBJECT_CLASS (gtk_svg_parent_class)->finalize (o);
}

void
gtk_svg_set_state (GtkSvg *self, guint state)
{
  g_return_if_fail (IS_SVG (self));
  if (self->state == state)
    return;
  self->state = state;
  gdk_paintable_invalidate_contents (GDK_PAINTABLE (self));
  g_object_notify_by_pspec (G_OBJECT (self), svg_props[SVG_PROP_STATE]);
}

void
gtk_svg_set_weight (GtkSvg *self, double weight)
{
  g_return_if_fail (IS_SVG (self));
  g_return_if_fail (weight == -1 || (weight >= 1 && weight <= 1000));
  if (self->weight == weight)
    return;
  self->weight = weight;
  gdk_paintable_invalidate_contents (GDK_PAINTABLE (self));
  g_object_notify_by_pspec (G_OBJECT (self), svg_props[SVG_PROP_WEIGHT]);
}

void
gtk_svg_set_features (GtkSvg *self, GtkSvgFeatures features)
{
  g_return_if_fail (IS_SVG (self));
  if (self->features == features)
    return;
  self->features = features;
  gdk_paintable_invalidate_contents (GDK_PAINTABLE (self));
  g_object_notify_by_pspec (G_OBJECT (self), svg_props[SVG_PROP_FEATURES]);
}

static void
svg_set_playing (GtkSvg *self, gboolean playing)
{
  playing = !!playing;
  if (self->playing == playing)
    return;
  self->playing = playing;
  g_object_notify_by_pspec (G_OBJECT (self), svg_props[SVG_PROP_PLAYING]);
}

void gtk_svg_play (GtkSvg *self) { g_return_if_fail (IS_SVG (self)); svg_set_playing (self, TRUE); }
void gtk_svg_pause (GtkSvg *self) { g_return_if_fail (IS_SVG (self)); svg_set_playing (self, FALSE); }
guint gtk_svg_get_state (GtkSvg *self) { g_return_val_if_fail (IS_SVG (self), 0); return self->state; }
double gtk_svg_get_weight (GtkSvg *self) { g_return_val_if_fail (IS_SVG (self), -1); return self->weight; }
GtkSvgFeatures gtk_svg_get_features (GtkSvg *self) { g_return_val_if_fail (IS_SVG (self), DEFAULT_FEATURES); return self->features; }

const char **
gtk_svg_get_state_names (GtkSvg *self, unsigned int *length)
{
  g_return_val_if_fail (IS_SVG (self), NULL);
  if (length)
    *length = g_strv_length (self->state_names);
  return (const char **) self->state_names;
}

void
gtk_svg_set_frame_clock (GtkSvg *self, GdkFrameClock *clock)
{
  g_return_if_fail (IS_SVG (self));
  g_return_if_fail (clock == NULL || GDK_IS_FRAME_CLOCK (clock));
  g_set_object (&self->clock, clock);
}

static void
svg_set_property (GObject *o, guint id, const GValue *v, GParamSpec *pspec)
{
  GtkSvg *self = SVG (o);
  switch (id)
    {
    case SVG_PROP_STATE: gtk_svg_set_state (self, g_value_get_uint (v)); break;
    case SVG_PROP_WEIGHT: gtk_svg_set_weight (self, g_value_get_double (v)); break;
    case SVG_PROP_FEATURES: gtk_svg_set_features (self, g_value_get_flags (v)); break;
    case SVG_PROP_PLAYING: svg_set_playing (self, g_value_get_boolean (v)); break;
    case SVG_PROP_RESOURCE: gtk_svg_load_from_resource (self, g_value_get_string (v)); break;
    default: G_OBJECT_WARN_INVALID_PROPERTY_ID (o, id, pspec);
    }
}

static void
svg_get_property (GObject *o, guint id, GValue *v, GParamSpec *pspec)
{
  GtkSvg *self = SVG (o);
  switch (id)
    {
    case SVG_PROP_STATE: g_value_set_uint (v, self->state); break;
    case SVG_PROP_WEIGHT: g_value_set_double (v, self->weight); break;
    case SVG_PROP_FEATURES: g_value_set_flags (v, self->features); break;
    case SVG_PROP_PLAYING: g_value_set_boolean (v, self->playing); break;
    case SVG_PROP_RESOURCE: g_value_set_string (v, self->resource); break;
    default: G_OBJECT_WARN_INVALID_PROPERTY_ID (o, id, pspec);
    }
}

static void
gtk_svg_class_init (GtkSvgClass *klass)
{
  GParamFlags f = G_PARAM_READWRITE | G_PARAM_STATIC_STRINGS | G_PARAM_EXPLICIT_NOTIFY;
  klass->dispose = svg_dispose;
  klass->finalize = svg_finalize;
  klass->set_property = svg_set_property;
  klass->get_property = svg_get_property;
  svg_props[SVG_PROP_STATE] = g_param_spec_uint ("state", NULL, NULL, 0, G_MAXUINT, 0, f);
  svg_props[SVG_PROP_WEIGHT] = g_param_spec_double ("weight", NULL, NULL, -1, 1000, -1, f);
  svg_props[SVG_PROP_FEATURES] = g_param_spec_flags ("features", NULL, NULL, gtk_svg_features_get_type (), DEFAULT_FEATURES, f);
  svg_props[SVG_PROP_PLAYING] = g_param_spec_boolean ("playing", NULL, NULL, FALSE, f);
  svg_props[SVG_PROP_RESOURCE] = g_param_spec_string ("resource", NULL, NULL, NULL, G_PARAM_READWRITE | G_PARAM_STATIC_STRINGS);
  g_object_class_install_properties (klass, SVG_N, svg_props);
  svg_error_signal = g_signal_new ("error", G_TYPE_FROM_CLASS (klass), G_SIGNAL_RUN_LAST, 0, NULL, NULL, NULL,
                                   G_TYPE_NONE, 1, G_TYPE_ERROR);
}

GtkSvg *
gtk_svg_new (void)
{
  return g_object_new (gtk_svg_get_type (), NULL);
}

void
gtk_svg_load_from_bytes (GtkSvg *self, GBytes *bytes)
{
  g_return_if_fail (IS_SVG (self));
  g_return_if_fail (bytes != NULL);
  svg_load (self, bytes);
}

void
gtk_svg_load_from_resource (GtkSvg *self, const char *path)
{
  GError *error = NULL;
  GBytes *bytes;
  g_return_if_fail (IS_SVG (self));
  g_return_if_fail (path != NULL);
  bytes = g_resources_lookup_data (path, 0, &error);
  if (bytes == NULL)
    {
      svg_emit_error (self, error);
      return;
    }
  svg_load (self, bytes);
  self->resource = g_strdup (path);
  g_bytes_unref (bytes);
}

GtkSvg *
gtk_svg_new_from_bytes (GBytes *bytes)
{
  GtkSvg *self = gtk_svg_new ();
  gtk_svg_load_from_bytes (self, bytes);
  return self;
}

GtkSvg *
gtk_svg_new_from_resource (const char *path)
{
  GtkSvg *self = gtk_svg_new ();
  gtk_svg_load_from_resource (self, path);
  return self;
}

GBytes *
gtk_svg_serialize (GtkSvg *self)
{
  g_return_val_if_fail (IS_SVG (self), NULL);
  return self->bytes ? g_bytes_ref (self->bytes) : g_bytes_new (NULL, 0);
}

gboolean
gtk_svg_write_to_file (GtkSvg *self, const char *filename, GError **error)
{
  GBytes *bytes;
  gsize size;
  gboolean ok;
  g_return_val_if_fail (IS_SVG (self), FALSE);
  g_return_val_if_fail (filename != NULL, FALSE);
  bytes = gtk_svg_serialize (self);
  ok = g_file_set_contents (filename, g_bytes_get_data (bytes, &size), size, error);
  g_bytes_unref (bytes);
  return ok;
}

/* 4.8's symbolic paintables take no weight: drawn with their own. */
void
gtk_symbolic_paintable_snapshot_with_weight (GtkSymbolicPaintable *paintable, GdkSnapshot *snapshot, double width,
                                             double height, const GdkRGBA *colors, gsize n_colors, double weight)
{
  g_return_if_fail (GTK_IS_SYMBOLIC_PAINTABLE (paintable));
  g_return_if_fail (weight == -1 || (weight >= 1 && weight <= 1000));
  gtk_symbolic_paintable_snapshot_symbolic (paintable, snapshot, width, height, colors, n_colors);
}

/* ---- GtkIconPaintable ---- */

/* 4.8's icon paintable keeps the size and scale it was made for in its instance, which no call
 * of 4.8 reads or writes: the start of that instance as 4.8 lays it out. */
typedef struct {
  GObject parent;
  struct { char **icon_names; int size, scale; GtkIconLookupFlags flags; } key;
  gpointer in_cache;
  char *icon_name, *filename;
  GLoadableIcon *loadable;
  int desired_size, desired_scale;
} IconPaintableStart;

enum { ICON_PROP_SIZE = 1000, ICON_PROP_SCALE };

static void (*icon_get_property) (GObject *, guint, GValue *, GParamSpec *);
static void (*icon_set_property) (GObject *, guint, const GValue *, GParamSpec *);

static void
icon_get_newer_property (GObject *object, guint prop_id, GValue *value, GParamSpec *pspec)
{
  IconPaintableStart *icon = (IconPaintableStart *) object;
  if (prop_id == ICON_PROP_SIZE)
    g_value_set_int (value, icon->desired_size);
  else if (prop_id == ICON_PROP_SCALE)
    g_value_set_int (value, icon->desired_scale);
  else
    icon_get_property (object, prop_id, value, pspec);
}

static void
icon_set_newer_property (GObject *object, guint prop_id, const GValue *value, GParamSpec *pspec)
{
  IconPaintableStart *icon = (IconPaintableStart *) object;
  if (prop_id == ICON_PROP_SIZE)
    icon->desired_size = g_value_get_int (value);
  else if (prop_id == ICON_PROP_SCALE)
    icon->desired_scale = g_value_get_int (value);
  else
    icon_set_property (object, prop_id, value, pspec);
}

/* GTK's icon paintable has "size" and "scale" properties, set when it is made; on 4.8 (whose
 * instance layout is the one above) they are added to its class when this file is loaded. */
__attribute__((constructor)) static void
icon_paintable_properties_init (void)
{
  GObjectClass *klass = g_type_class_ref (GTK_TYPE_ICON_PAINTABLE);
  GParamFlags f = G_PARAM_READWRITE | G_PARAM_CONSTRUCT_ONLY | G_PARAM_STATIC_STRINGS;
  if (gtk_get_minor_version () != 8)
    return;
  icon_get_property = klass->get_property;
  icon_set_property = klass->set_property;
  klass->get_property = icon_get_newer_property;
  klass->set_property = icon_set_newer_property;
  g_object_class_install_property (klass, ICON_PROP_SIZE, g_param_spec_int ("size", NULL, NULL, 0, G_MAXINT, 0, f));
  g_object_class_install_property (klass, ICON_PROP_SCALE, g_param_spec_int ("scale", NULL, NULL, 1, G_MAXINT, 1, f));
}
