<template>
  <maintemplate>&lt;div class="CBRelated__MODULE_ID"&gt;[DATA]&lt;/div&gt;</maintemplate>
  <commentTemplate>&lt;div&gt;[Image][RelatedTitle][RelatedDescription][ReadMore]&lt;/div&gt;</commentTemplate>
</template>
