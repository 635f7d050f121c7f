namespace Meldator.Forms
{
  public enum EditCriterionDialogMode
  {
    ADD,
    UPDATE
  }
}
