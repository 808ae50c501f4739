/*
 * Adjusts a gene in place. Variant infos are attached first, because the tail checks read them.
 * The tail accessory shape is suppressed when the active tail shape has no parts or carries the
 * no-accessory tag, and tail material and colour are suppressed when the tail is not marked as
 * differing from the skin. The small eye colour and then the whole gene go through GeneSuppressor
 * last.
 */
namespace TELRANOR
{
    public static class GeneCorrector
    {
        private const string NoTailAccessoryTag = "noAcc";

        public static void CorrectGene(Gene gene) {
            GameEntry.Instance.genesPool.SetFeatureVariantsInfoIfNeeded(gene);

            CorrectTail(gene);

            GeneSuppressor.SuppressFeatureVariant(gene.eyeColorSmall, 1, false);
            GeneSuppressor.SuppressGene(gene);
        }

        private static void CorrectTail(Gene gene) {
            var tailShapeInfo = gene.tailShape.GetFirstActiveVariant().featureVariantInfo as ShapeFeatureVariantInfo;
            if (tailShapeInfo.IsEmpty() || tailShapeInfo.HasTag(NoTailAccessoryTag)) {
                EmptyTailAccesory(gene);
            }

            var isTailDifferentFromSkin = (gene.tailDifferentSkin.GetFirstActiveVariant().featureVariantInfo as BoolFeatureVariantInfo).value;
            if (!isTailDifferentFromSkin) {
                GeneSuppressor.SuppressFeature(gene.tailMaterial);
                GeneSuppressor.SuppressFeature(gene.tailColor);
            }
        }

        private static void EmptyTailAccesory(Gene gene) {
            GeneSuppressor.SuppressFeature(gene.tailAccessoryShape);
        }
    }
}
