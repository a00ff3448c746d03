/*
 * Draws a full-screen overlay image on the overworld whose opacity follows the title screen's
 * fade, as long as the core setting for showing the Everest title screen is on. Loading the module
 * hooks two overworld methods: construction attaches one renderer to each overworld under a fixed
 * key, and Begin fetches that same renderer and moves it to the front of the renderer list.
 * Unloading removes both hooks.
 */
using Monocle;
using Microsoft.Xna.Framework;
using System.Linq;
using Microsoft.Xna.Framework.Graphics;
using Celeste.Mod.Core;
using MonoMod.Utils;

namespace Celeste.Mod.Manifold {
    public class ManifoldModule : EverestModule {
        public static ManifoldModule Instance { get; private set; }

        public ManifoldModule() {
            Instance = this;
            Logger.SetLogLevel("ManifoldModule", LogLevel.Info);
        }

        public override void Load() {
            ManifoldRenderer.Load();
        }

        public override void Unload() {
            ManifoldRenderer.Unload();
        }
    }

    class ManifoldRenderer : HiresRenderer {
        private const string DynamicDataKey = "Manifold/ManifoldRenderer";

        private readonly MTexture Manifold;

        internal static void Load() {
            // Unload must remove these same method groups, or the hooks stay attached to later
            // overworlds.
            On.Celeste.Overworld.ctor += AddManifoldRenderer;
            On.Celeste.Overworld.Begin += SetManifoldRendererInFront;
        }

        internal static void Unload() {
            On.Celeste.Overworld.ctor -= AddManifoldRenderer;
            On.Celeste.Overworld.Begin -= SetManifoldRendererInFront;
        }

        private static void AddManifoldRenderer(On.Celeste.Overworld.orig_ctor orig, Overworld self, OverworldLoader loader) {
            orig(self, loader);

            // Calls orig first so the overworld is fully built before this renderer is stored on
            // it under the key that the Begin hook reads.
            DynamicData.For(self).Set(DynamicDataKey, new ManifoldRenderer());
        }

        private static void SetManifoldRendererInFront(On.Celeste.Overworld.orig_Begin orig, Overworld self) {
            orig(self);
            // The Get only finds a renderer if the constructor hook ran for this overworld.
            self.RendererList.MoveToFront(DynamicData.For(self).Get<ManifoldRenderer>(DynamicDataKey));
        }


        internal ManifoldRenderer() {
            Manifold = GFX.Gui["manifold_no_title"];
        }

        public override void RenderContent(Scene scene) {
            if (scene is not Overworld overworld) {
                return;
            }
            if (!CoreModule.Settings.ShowEverestTitleScreen) {
                return;
            }
            float alpha = 0;

            // The first match wins in the order Last, Next, Current, so while leaving the title
            // screen the outgoing screen's alpha is used.
            if (overworld.Last is OuiTitleScreen last) {
                alpha = last.alpha;
            } else if (overworld.Next is OuiTitleScreen next) {
                alpha = next.alpha;
            } else if (overworld.Current is OuiTitleScreen current) {
                alpha = current.alpha;
            }

            foreach (var wipe in scene.RendererList.Renderers.OfType<ScreenWipe>()) {
                // Each active wipe scales the fade; for example, alpha 0.8 with one wipe at
                // Percent 0.5 gives 0.4.
                alpha *= wipe.Percent;
            }

            if (alpha < 0) {
                return;
            }

            BeginRender();
            // Multiplying White by alpha scales every channel, fading the whole image.
            Manifold.Draw(Vector2.Zero, Vector2.Zero, Color.White * alpha);
            EndRender();
        }

    }
}
