/* Stand-in for the GTK functions newer than 4.8, written from the library's callers
 * (the C# files in src/), used only with a GTK older than those functions.
 * Snapshot calls drawn through GTK 4.8's own render nodes, and the path, stroke and component
 * transfer types they take. */
#include "newer.h"

typedef enum { GSK_FILL_RULE_WINDING, GSK_FILL_RULE_EVEN_ODD } GskFillRule;
/* The Porter/Duff operators that keep the destination and drop the source's colors. */
enum { GSK_PORTER_DUFF_DEST = 1, GSK_PORTER_DUFF_DEST_IN_SOURCE = 5, GSK_PORTER_DUFF_DEST_OUT_SOURCE = 7, GSK_PORTER_DUFF_CLEAR = 11 };

static cairo_t *
scratch_cairo (void)
{
  cairo_surface_t *surface = cairo_image_surface_create (CAIRO_FORMAT_A8, 1, 1);
  cairo_t *cr = cairo_create (surface);
  cairo_surface_destroy (surface);
  return cr;
}

/* ---- GskPath: an immutable path, held as a cairo path ---- */

typedef struct {
  gatomicrefcount ref;
  cairo_path_t *path;
} GskPath;

GskPath *
gsk_path_ref (GskPath *self)
{
  g_return_val_if_fail (self != NULL, NULL);
  g_atomic_ref_count_inc (&self->ref);
  return self;
}

void
gsk_path_unref (GskPath *self)
{
  g_return_if_fail (self != NULL);
  if (g_atomic_ref_count_dec (&self->ref))
    {
      cairo_path_destroy (self->path);
      g_free (self);
    }
}

static gboolean
read_number (const char **p, double *v)
{
  char *end;
  while (g_ascii_isspace (**p) || **p == ',')
    (*p)++;
  *v = g_ascii_strtod (*p, &end);
  if (end == *p)
    return FALSE;
  *p = end;
  return TRUE;
}

/* An arc flag, which may be written with no separator after it. */
static gboolean
read_flag (const char **p, double *v)
{
  while (g_ascii_isspace (**p) || **p == ',')
    (*p)++;
  if (**p != '0' && **p != '1')
    return FALSE;
  *v = *(*p)++ - '0';
  return TRUE;
}

/* SVG's elliptical arc from (x1, y1) to (x2, y2), through its center parametrization. */
static void
arc_to (cairo_t *cr, double x1, double y1, double rx, double ry, double angle, gboolean large, gboolean sweep, double x2, double y2)
{
  double phi = angle * G_PI / 180, c = cos (phi), s = sin (phi);
  double dx = (x1 - x2) / 2, dy = (y1 - y2) / 2, xp, yp, lambda, num, den, k, cxp, cyp, t1, dt;

  rx = fabs (rx);
  ry = fabs (ry);
  if (x1 == x2 && y1 == y2)
    return;
  if (rx == 0 || ry == 0)
    {
      cairo_line_to (cr, x2, y2);
      return;
    }
  xp = c * dx + s * dy;
  yp = -s * dx + c * dy;
  lambda = xp * xp / (rx * rx) + yp * yp / (ry * ry);
  if (lambda > 1)
    {
      rx *= sqrt (lambda);
      ry *= sqrt (lambda);
    }
  num = rx * rx * ry * ry - rx * rx * yp * yp - ry * ry * xp * xp;
  den = rx * rx * yp * yp + ry * ry * xp * xp;
  k = sqrt (MAX (0, num / den)) * (large == sweep ? -1 : 1);
  cxp = k * rx * yp / ry;
  cyp = -k * ry * xp / rx;
  t1 = atan2 ((yp - cyp) / ry, (xp - cxp) / rx);
  dt = atan2 ((-yp - cyp) / ry, (-xp - cxp) / rx) - t1;
  if (sweep && dt < 0)
    dt += 2 * G_PI;
  else if (!sweep && dt > 0)
    dt -= 2 * G_PI;
  cairo_save (cr);
  cairo_translate (cr, c * cxp - s * cyp + (x1 + x2) / 2, s * cxp + c * cyp + (y1 + y2) / 2);
  cairo_rotate (cr, phi);
  cairo_scale (cr, rx, ry);
  if (sweep)
    cairo_arc (cr, 0, 0, 1, t1, t1 + dt);
  else
    cairo_arc_negative (cr, 0, 0, 1, t1, t1 + dt);
  cairo_restore (cr);
}

/* Parses SVG path data (M L H V C S Q T A Z, absolute and relative); NULL on a syntax error. */
GskPath *
gsk_path_parse (const char *string)
{
  static const char *commands = "MLHVCSQTAZ";
  static const int n_args[] = { 2, 2, 1, 1, 6, 4, 4, 2, 7, 0 };
  cairo_t *cr;
  const char *p = string;
  double x = 0, y = 0, sx = 0, sy = 0, cx = 0, cy = 0, a[7];
  char cmd = 0, last = 0;
  gboolean ok = TRUE;
  GskPath *path = NULL;

  g_return_val_if_fail (string != NULL, NULL);
  cr = scratch_cairo ();
  for (;;)
    {
      const char *c;
      gboolean rel;
      int i, n;

      while (g_ascii_isspace (*p) || *p == ',')
        p++;
      if (*p == '\0')
        break;
      if (g_ascii_isalpha (*p))
        cmd = *p++;
      else if (cmd == 0 || g_ascii_toupper (cmd) == 'Z')
        {
          ok = FALSE;
          break;
        }
      c = strchr (commands, g_ascii_toupper (cmd));
      if (c == NULL)
        {
          ok = FALSE;
          break;
        }
      rel = g_ascii_islower (cmd);
      n = n_args[c - commands];
      for (i = 0; i < n && ok; i++)
        ok = (*c == 'A' && (i == 3 || i == 4)) ? read_flag (&p, &a[i]) : read_number (&p, &a[i]);
      if (!ok)
        break;
      /* relative: V adds y, H adds x, the others x to even and y to odd coordinates */
      for (i = rel && *c == 'A' ? 5 : 0; rel && i < n; i++)
        a[i] += (*c == 'V' || (*c != 'H' && (i - (*c == 'A')) % 2 == 1)) ? y : x;
      switch (*c)
        {
        case 'M':
          cairo_move_to (cr, x = sx = a[0], y = sy = a[1]);
          cmd = rel ? 'l' : 'L';
          break;
        case 'L': cairo_line_to (cr, x = a[0], y = a[1]); break;
        case 'H': cairo_line_to (cr, x = a[0], y); break;
        case 'V': cairo_line_to (cr, x, y = a[0]); break;
        case 'S':
          memmove (a + 2, a, 4 * sizeof (double));
          a[0] = (last == 'C' || last == 'S') ? 2 * x - cx : x;
          a[1] = (last == 'C' || last == 'S') ? 2 * y - cy : y;
          G_GNUC_FALLTHROUGH;
        case 'C':
          cairo_curve_to (cr, a[0], a[1], a[2], a[3], a[4], a[5]);
          cx = a[2], cy = a[3], x = a[4], y = a[5];
          break;
        case 'T':
          memmove (a + 2, a, 2 * sizeof (double));
          a[0] = (last == 'Q' || last == 'T') ? 2 * x - cx : x;
          a[1] = (last == 'Q' || last == 'T') ? 2 * y - cy : y;
          G_GNUC_FALLTHROUGH;
        case 'Q':
          cairo_curve_to (cr, x + 2 * (a[0] - x) / 3, y + 2 * (a[1] - y) / 3,
                          a[2] + 2 * (a[0] - a[2]) / 3, a[3] + 2 * (a[1] - a[3]) / 3, a[2], a[3]);
          cx = a[0], cy = a[1], x = a[2], y = a[3];
          break;
        case 'A':
          arc_to (cr, x, y, a[0], a[1], a[2], a[3] != 0, a[4] != 0, a[5], a[6]);
          x = a[5], y = a[6];
          break;
        case 'Z':
          cairo_close_path (cr);
          x = sx, y = sy;
          break;
        default:
          break;
        }
      last = *c;
    }
  if (ok)
    {
      path = g_new0 (GskPath, 1);
      g_atomic_ref_count_init (&path->ref);
      path->path = cairo_copy_path (cr);
    }
  cairo_destroy (cr);
  return path;
}

/* ---- GskStroke ---- */

typedef struct {
  float line_width, miter_limit;
} GskStroke;

GskStroke *
gsk_stroke_new (float line_width)
{
  GskStroke *self;
  g_return_val_if_fail (line_width > 0, NULL);
  self = g_new0 (GskStroke, 1);
  self->line_width = line_width;
  self->miter_limit = 4;
  return self;
}

GskStroke *
gsk_stroke_copy (const GskStroke *other)
{
  g_return_val_if_fail (other != NULL, NULL);
  return g_memdup2 (other, sizeof (GskStroke));
}

void
gsk_stroke_free (GskStroke *self)
{
  g_free (self);
}

/* GSK's default line cap and join are cairo's. */
static void
stroke_to_cairo (const GskStroke *stroke, cairo_t *cr)
{
  cairo_set_line_width (cr, stroke->line_width);
  cairo_set_miter_limit (cr, stroke->miter_limit);
}

/* The area a fill (stroke NULL) or a stroke of path covers; FALSE when empty. */
static gboolean
path_bounds (GskPath *path, const GskStroke *stroke, graphene_rect_t *bounds)
{
  cairo_t *cr = scratch_cairo ();
  double x1, y1, x2, y2;
  cairo_append_path (cr, path->path);
  if (stroke)
    {
      stroke_to_cairo (stroke, cr);
      cairo_stroke_extents (cr, &x1, &y1, &x2, &y2);
    }
  else
    cairo_fill_extents (cr, &x1, &y1, &x2, &y2);
  cairo_destroy (cr);
  graphene_rect_init (bounds, x1, y1, x2 - x1, y2 - y1);
  return x2 > x1 && y2 > y1;
}

/* ---- GskComponentTransfer ---- */

/* A transfer c -> c * m + b (the identity: m = 1, b = 0). */
typedef struct {
  float m, b;
} GskComponentTransfer;

static GskComponentTransfer *
ct_new (float m, float b)
{
  GskComponentTransfer *self = g_new0 (GskComponentTransfer, 1);
  self->m = m, self->b = b;
  return self;
}

GskComponentTransfer *gsk_component_transfer_new_identity (void) { return ct_new (1, 0); }
GskComponentTransfer *gsk_component_transfer_new_linear (float m, float b) { return ct_new (m, b); }

GskComponentTransfer *
gsk_component_transfer_copy (const GskComponentTransfer *other)
{
  g_return_val_if_fail (other != NULL, NULL);
  return ct_new (other->m, other->b);
}

void
gsk_component_transfer_free (GskComponentTransfer *self)
{
  g_free (self);
}

/* ---- Snapshot calls ---- */

void
gtk_snapshot_append_fill (GtkSnapshot *snapshot, GskPath *path, GskFillRule fill_rule, const GdkRGBA *color)
{
  graphene_rect_t bounds;
  cairo_t *cr;
  g_return_if_fail (GTK_IS_SNAPSHOT (snapshot));
  g_return_if_fail (path != NULL && color != NULL);
  if (!path_bounds (path, NULL, &bounds))
    return;
  cr = gtk_snapshot_append_cairo (snapshot, &bounds);
  cairo_append_path (cr, path->path);
  cairo_set_fill_rule (cr, fill_rule == GSK_FILL_RULE_EVEN_ODD ? CAIRO_FILL_RULE_EVEN_ODD : CAIRO_FILL_RULE_WINDING);
  gdk_cairo_set_source_rgba (cr, color);
  cairo_fill (cr);
  cairo_destroy (cr);
}

void
gtk_snapshot_append_stroke (GtkSnapshot *snapshot, GskPath *path, const GskStroke *stroke, const GdkRGBA *color)
{
  graphene_rect_t bounds;
  cairo_t *cr;
  g_return_if_fail (GTK_IS_SNAPSHOT (snapshot));
  g_return_if_fail (path != NULL && stroke != NULL && color != NULL);
  if (!path_bounds (path, stroke, &bounds))
    return;
  cr = gtk_snapshot_append_cairo (snapshot, &bounds);
  cairo_append_path (cr, path->path);
  stroke_to_cairo (stroke, cr);
  gdk_cairo_set_source_rgba (cr, color);
  cairo_stroke (cr);
  cairo_destroy (cr);
}

/* 4.8 clips to rectangles only: the content is clipped to the area the path covers. One pop. */
void
gtk_snapshot_push_fill (GtkSnapshot *snapshot, GskPath *path, GskFillRule fill_rule)
{
  graphene_rect_t bounds;
  g_return_if_fail (GTK_IS_SNAPSHOT (snapshot));
  g_return_if_fail (path != NULL);
  if (!path_bounds (path, NULL, &bounds))
    graphene_rect_init (&bounds, 0, 0, 0, 0);
  gtk_snapshot_push_clip (snapshot, &bounds);
}

void
gtk_snapshot_push_stroke (GtkSnapshot *snapshot, GskPath *path, const GskStroke *stroke)
{
  graphene_rect_t bounds;
  g_return_if_fail (GTK_IS_SNAPSHOT (snapshot));
  g_return_if_fail (path != NULL && stroke != NULL);
  if (!path_bounds (path, stroke, &bounds))
    graphene_rect_init (&bounds, 0, 0, 0, 0);
  gtk_snapshot_push_clip (snapshot, &bounds);
}

/* Two pops, as GTK documents: the first ends the mask, the second the source. 4.8 has no mask
 * node; a cross-fade fully at its end node records both and shows the source only. */
void
gtk_snapshot_push_mask (GtkSnapshot *snapshot, int mask_mode)
{
  g_return_if_fail (GTK_IS_SNAPSHOT (snapshot));
  g_return_if_fail (mask_mode >= 0 && mask_mode <= 3);
  gtk_snapshot_push_cross_fade (snapshot, 1.0);
}

/* Two pops: the mask, then the child. The child is shown as by push_mask, except for the
 * operators that keep only the destination, where it is recorded at opacity 0. */
void
gtk_snapshot_push_composite (GtkSnapshot *snapshot, int op)
{
  g_return_if_fail (GTK_IS_SNAPSHOT (snapshot));
  g_return_if_fail (op >= 0 && op <= GSK_PORTER_DUFF_CLEAR);
  if (op == GSK_PORTER_DUFF_DEST || op == GSK_PORTER_DUFF_DEST_IN_SOURCE || op == GSK_PORTER_DUFF_DEST_OUT_SOURCE || op == GSK_PORTER_DUFF_CLEAR)
    {
      gtk_snapshot_push_opacity (snapshot, 0.0);
      gtk_snapshot_push_opacity (snapshot, 1.0);
    }
  else
    gtk_snapshot_push_cross_fade (snapshot, 1.0);
}

/* One pop; the content is drawn as a group of its own, as 4.8 does every opacity group. */
void
gtk_snapshot_push_isolation (GtkSnapshot *snapshot, int features)
{
  g_return_if_fail (GTK_IS_SNAPSHOT (snapshot));
  gtk_snapshot_push_opacity (snapshot, 1.0);
}

/* One pop. 4.8 gives no access to what was drawn before, so a paste has nothing to draw. */
void
gtk_snapshot_push_copy (GtkSnapshot *snapshot)
{
  g_return_if_fail (GTK_IS_SNAPSHOT (snapshot));
  gtk_snapshot_push_opacity (snapshot, 1.0);
}

void
gtk_snapshot_append_paste (GtkSnapshot *snapshot, const graphene_rect_t *bounds, gsize nth)
{
  g_return_if_fail (GTK_IS_SNAPSHOT (snapshot));
  g_return_if_fail (bounds != NULL);
}

/* One pop, as a color matrix: exact for identity and linear transfers, the straight line through
 * the function's values at 0 and 1 for the others. */
void
gtk_snapshot_push_component_transfer (GtkSnapshot *snapshot, const GskComponentTransfer *red, const GskComponentTransfer *green,
                                      const GskComponentTransfer *blue, const GskComponentTransfer *alpha)
{
  const GskComponentTransfer *t[4] = { red, green, blue, alpha };
  float m[16] = { 0 }, b[4];
  graphene_matrix_t matrix;
  graphene_vec4_t offset;

  g_return_if_fail (GTK_IS_SNAPSHOT (snapshot));
  g_return_if_fail (red && green && blue && alpha);
  for (int i = 0; i < 4; i++)
    {
      b[i] = t[i]->b;
      m[i * 5] = t[i]->m;
    }
  graphene_matrix_init_from_float (&matrix, m);
  graphene_vec4_init_from_float (&offset, b);
  gtk_snapshot_push_color_matrix (snapshot, &matrix, &offset);
}

/* 4.8's texture node always filters linearly: for the other filters the texture is scaled
 * beforehand to the drawn size with the matching gdk-pixbuf interpolation. */
void
gtk_snapshot_append_scaled_texture (GtkSnapshot *snapshot, GdkTexture *texture, GskScalingFilter filter,
                                    const graphene_rect_t *bounds)
{
  int w, h;
  g_return_if_fail (GTK_IS_SNAPSHOT (snapshot));
  g_return_if_fail (GDK_IS_TEXTURE (texture));
  g_return_if_fail (bounds != NULL);
  w = (int) ceilf (bounds->size.width);
  h = (int) ceilf (bounds->size.height);
  if (w > 0 && h > 0 && w <= 16384 && h <= 16384 &&
      (filter == GSK_SCALING_FILTER_NEAREST ||
       (filter == GSK_SCALING_FILTER_TRILINEAR && w * h < gdk_texture_get_width (texture) * gdk_texture_get_height (texture))))
    {
      GdkPixbuf *pixbuf = gdk_pixbuf_get_from_texture (texture);
      GdkPixbuf *scaled = gdk_pixbuf_scale_simple (pixbuf, w, h, filter == GSK_SCALING_FILTER_NEAREST ? GDK_INTERP_NEAREST : GDK_INTERP_BILINEAR);
      GdkTexture *result = gdk_texture_new_for_pixbuf (scaled);
      gtk_snapshot_append_texture (snapshot, result, bounds);
      g_object_unref (result);
      g_object_unref (scaled);
      g_object_unref (pixbuf);
      return;
    }
  gtk_snapshot_append_texture (snapshot, texture, bounds);
}
